/*
 * Holds a stock of a harvestable resource on a scene object. Start (when InitByStart is set), Init
 * or InitGM wires in the game manager and player, and Init and the Start path also roll the
 * starting Amount and register the spawner with WorldObjectsPool. MineResource takes a quantity
 * off Amount and wraps it in an ItemHolder. The item kind comes from ResourceType, sometimes
 * through a random roll. Once the stock is used up and SelfDestroyWhenEmpty is set, the
 * SelfDestroy coroutine removes the spawner from the world creator and sets OnDestroyState. It
 * then either destroys the object after a second or plays a fall animation and releases the listed
 * rigidbodies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items.Resource;
using Assets.Scripts.Models.MultiplayerWorld;
using UnityEngine;
using Random = UnityEngine.Random;


namespace Assets.Scripts.Controllers.CraftResources
{
    public class CraftResourceSpawner : MonoBehaviour
    {
        public string PrefabName;
        public CraftResourceType ResourceType;
        /// <summary>
        /// When true, initial and mined amounts are rolled between the Min and Max fields; when
        /// false, the Max field is used as a fixed value.
        /// </summary>
        public bool StepMining;

        public bool SelfDestroyWhenEmpty;

        public int MaxInitialAmount;
        public int MinInitialAmount;

        public int MaxMinedAmount;
        public int MinMinedAmount;

        /// <summary>
        /// Lets the object set itself up in Start by finding the tagged Player and GameManager
        /// objects, for spawners that Init is not called on.
        /// </summary>
        public bool InitByStart = false;
        /// <summary>
        /// If assigned, emptying the source plays this animation instead of destroying the object
        /// after a delay.
        /// </summary>
        public Animation DestroyAnimation;
        /// <summary>
        /// These rigidbodies are switched from kinematic to gravity-driven when the fall animation
        /// starts, so they drop into the world.
        /// </summary>
        public List<Rigidbody> DroppedObjectsAfterDestroy;
        public BoxCollider MiningCollider;
        public AudioClip DestorySound;
        public bool PlayDestroySound;

        [HideInInspector]
        public int GlobalId = -1;

        [HideInInspector]
        public int Amount;

        private GameManager _gameManager;
        private PlayerViewController _player;

        private float _timeToRefresh;

        private bool _initialized;
        /// <summary>
        /// Set at the start of SelfDestroy; it keeps repeated hits on an empty source from starting
        /// the coroutine again.
        /// </summary>
        public bool OnDestroyState { get; private set; }


        void Start()
        {
            if (InitByStart)
            {
                if (StepMining)
                {
                    // Unity's integer Random.Range excludes the upper bound, so the amount falls
                    // in MinInitialAmount to MaxInitialAmount - 1, e.g. 3 to 7 for bounds 3 and 8;
                    // equal bounds give that value.
                    Amount = Random.Range(MinInitialAmount, MaxInitialAmount);
                }
                else
                {
                    Amount = MaxInitialAmount;
                }

                // Both lookups assume objects tagged Player and GameManager exist in the scene;
                // InitGM then replaces _player with the manager's Player.
                _player = GameObject.FindWithTag("Player").GetComponent<PlayerViewController>();
                _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
                InitGM(_gameManager);
                WorldObjectsPool.AddResourceSpawner(this);
                _initialized = true;
            }
        }

     

        /// <summary>
        /// Same setup as the InitByStart path of Start, but the manager is handed in instead of
        /// found by tag.
        /// </summary>
        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
            if (StepMining)
            {
                Amount = Random.Range(MinInitialAmount, MaxInitialAmount);
            }
            else
            {
                Amount = MaxInitialAmount;
            }

            _player = _gameManager.Player;
            WorldObjectsPool.AddResourceSpawner(this);
            _initialized = true;
        }

        /// <summary>
        /// Sets the manager and the player, whom SelfDestroy uses for sounds; the amount stays as given.
        /// </summary>
        public void InitGM(GameManager gameManager)
        {
            _gameManager = gameManager;
            _player = _gameManager.Player;
            _initialized = true;

        }

        /// <summary>
        /// Stones, SandRock and TitaniumRock share the metal hit sound, Wood and any unlisted type
        /// get the concrete one, and Fiber gets the bush cut.
        /// </summary>
        public string GetMiningSound()
        {
            if (ResourceType == CraftResourceType.Stones || ResourceType == CraftResourceType.SandRock || ResourceType == CraftResourceType.TitaniumRock)
            {
                return "bullet_hit_metal";
            }
            else if (ResourceType == CraftResourceType.Wood)
            {
                return "bullet_hit_concrete";
            }
            else if (ResourceType == CraftResourceType.Fiber)
            {
                return "cut_bush";
            }

            return "bullet_hit_concrete";
        }
        /// <summary>
        /// Returns the localized item name for the type and falls back to the generic resources key
        /// for unlisted types.
        /// </summary>
        public string GetResourceName()
        {
            if (ResourceType == CraftResourceType.Stones)
            {
                return Localization.Get("item-stone");
            }
            else if (ResourceType == CraftResourceType.Wood)
            {
                return Localization.Get("item-wood");
            }

            else if (ResourceType == CraftResourceType.SandRock)
            {
                return Localization.Get("item-sand");
            }

            else if (ResourceType == CraftResourceType.TitaniumRock)
            {
                return Localization.Get("item-titanium");
            }

            else if (ResourceType == CraftResourceType.Fiber)
            {
                return Localization.Get("item-fiber");
            }

            else
            {
                return Localization.Get("resources");
            }
        }
        /// <summary>
        /// Amount is lowered before the item is built, and the full rounded quantity is given even
        /// when it exceeds what was left, so Amount can end below zero: 3 left and 5 mined leaves
        /// -2. A type with no branch below still lowers Amount but returns null.
        /// </summary>
        public ItemHolder MineResource(GameManager gameManager, float factor = 1)
        {
            if (Amount > 0)
            {
                int miningAmount = 0;
                if (StepMining)
                {
                    miningAmount = Random.Range(MinMinedAmount, MaxMinedAmount);
                }
                else
                {
                    miningAmount = MaxMinedAmount;
                }

                // factor scales the yield, e.g. 4 mined with factor 1.5 gives 6; a factor near
                // zero can round the yield to 0, which still returns a holder.
                miningAmount = Mathf.RoundToInt(miningAmount * factor);

                Amount -= miningAmount;
                // The coroutine starts here only on the hit that takes a positive Amount to zero
                // or below; later hits go to the else branch.
                if (Amount <= 0 && SelfDestroyWhenEmpty)
                {
                    StartCoroutine(SelfDestroy());
                }

                if (ResourceType == CraftResourceType.Stones)
                {
                    // Roll 0-99: 0-60 gives stone (61%), 61-80 metal ore (20%), 81-99 sulfur ore
                    // (19%); the whole mined quantity goes to that one item.
                    int stoneMiningType = Random.Range(0, 100);
                    if (stoneMiningType >= 0 && stoneMiningType <= 60)
                    {
                        return new ItemHolder(new StoneResource(), miningAmount);
                    }
                    else if (stoneMiningType > 60 && stoneMiningType <= 80)
                    {
                        return new ItemHolder(new MetalOre(), miningAmount);
                    }
                    else
                    {
                        return new ItemHolder(new SulfurOre(), miningAmount);
                    }
                }
                else if (ResourceType == CraftResourceType.Wood)
                {
                    return new ItemHolder(new WoodResource(), miningAmount);
                }

                else if (ResourceType == CraftResourceType.SandRock)
                {
                    // Roll 0-99: 0-50 gives clay (51%), 51-99 sand (49%).
                    int clayMiningType = Random.Range(0, 100);
                    if (clayMiningType >= 0 && clayMiningType <= 50)
                    {
                        return new ItemHolder(new ClayResource(), miningAmount);
                    }
                    else
                    {
                        return new ItemHolder(new SandResource(), miningAmount);
                    }
                }

                else if (ResourceType == CraftResourceType.TitaniumRock)
                {
                    // Roll 0-99: 0-80 gives titanium ore (81%), 81-99 stone (19%).
                    int stoneMiningType = Random.Range(0, 100);
                    if (stoneMiningType >= 0 && stoneMiningType <= 80)
                    {
                        return new ItemHolder(new TitaniumOre(), miningAmount);
                    }
                    else
                    {
                        return new ItemHolder(new StoneResource(), miningAmount);
                    }
                }

                else if (ResourceType == CraftResourceType.Fiber)
                {
                    return new ItemHolder(new Fiber(), miningAmount);
                }



                return null;
            }
            else
            {
                // Hitting an empty source that is not falling yet starts its fall.
                if (Amount <= 0 && SelfDestroyWhenEmpty && !OnDestroyState)
                {
                    StartCoroutine(SelfDestroy());
                }
            }


            return null;
        }

 
        /// <summary>
        /// Needs _gameManager and _player set by one of the init methods. The felled-tree counter
        /// in PlayerPrefs goes up for every resource type that empties, not only wood, and the new
        /// total is passed to Achievements.
        /// </summary>
        IEnumerator SelfDestroy()
        {
            PlayerPrefs.SetInt("AmountFelledTrees", (PlayerPrefs.GetInt("AmountFelledTrees", 0) + 1));

            Achievements.ChangeAmountFelledTrees(PlayerPrefs.GetInt("AmountFelledTrees"));

            _gameManager.WorldObjectsCreator.RemoveResourceSpawner(this);

            // Set before the first yield, so it is already true when StartCoroutine returns to
            // MineResource.
            OnDestroyState = true;
            if (DestroyAnimation == null)
            {
                // The object waits one second before the optional sound and its destruction; in
                // the animated branch the GameObject is left in place here.
                yield return new WaitForSeconds(1);

                if (PlayDestroySound && DestorySound != null)
                {
                    _player.GameManager.SoundManager.PlaySound(DestorySound.name);
                }
                DestroyObject();
            }
            else 
            {
                if (MiningCollider != null)
                {
                    // Turning off the mining collider stops further hits while the fall animation
                    // plays.
                    MiningCollider.enabled = false;
                }
                _player.GameManager.SoundManager.PlaySound("tree_fall");
                DestroyAnimation.Play();

                foreach (var item in DroppedObjectsAfterDestroy)
                {
                    
                    item.isKinematic = false;
                    item.useGravity = true;
                }
            }

            
        }

        /// <summary>
        /// Destroys the whole GameObject, not just this component.
        /// </summary>
        public void DestroyObject()
        {
            Destroy(gameObject);
        }
    }
}
