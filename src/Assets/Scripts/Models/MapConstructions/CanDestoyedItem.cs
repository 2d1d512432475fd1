/*
 * Makes a scene object destructible by hitting it with items: each hit lowers StrengthPoints by
 * the item's DamagePoints, and at zero or below the object is removed. A crowbar empties it in one
 * hit unless the AnotherPlayerIslands flag is true. Objects with HasReward then drop part of their
 * recipe as world items, and the rest vanish with no drop.
 */
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    public class CanDestoyedItem : MonoBehaviour, IDestructibleThing
    {
        public string ItemId;
        public float StrengthPoints;
        public bool HasReward;

        private float _maxHp;
        private GameManager _gameManager;
        private void Start()
        {
            // Captures the starting strength as the maximum HP; until Start runs, GetMaxHp returns
            // 0.
            _maxHp = StrengthPoints;
            if (HasReward)
            {
                // Only reward objects get the GameManager, and SelfDestroy needs it to spawn the
                // drops.
                _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
            }
        }

        public float GetHp()
        {
            return StrengthPoints;
        }
        public float GetMaxHp()
        {
            return _maxHp;
        }
        public void Hit(ItemHolder item)
        {
            if (item.Item.Name == "Crowbar" && !PlayerPrefbsManager.IsTrue("AnotherPlayerIslands"))
            {
                StrengthPoints = 0;
                if (HasReward)
                {
                    SelfDestroy();
                }
                else
                {
                    Clear();
                }
            }
            else
            {
                StrengthPoints -= item.Item.DamagePoints;
                if (StrengthPoints <= 0)
                {
                    if (HasReward)
                    {
                        SelfDestroy();
                    }
                    else
                    {
                        Clear();
                    }
                }
            }
        }

        public void SelfDestroy()
        {
            var itBase = FactoryManager.ItemBaseFactory.GetItem(ItemId);
            foreach (var item in itBase.Recipe)
            {
                // Each recipe amount is scaled by 0.6 and floored: 5 gives 3, 1 gives 0, and a
                // zero amount is still passed on.
                var newItem = new ItemHolder(item.Key, Mathf.FloorToInt(item.Value * 0.6f));
                _gameManager.WorldObjectsCreator.CreateWorldItem(newItem, transform.position, Vector3.zero, -1);
            }
            Destroy(gameObject);
        }

        public void Clear()
        {
            Destroy(gameObject);
        }
    }
}
