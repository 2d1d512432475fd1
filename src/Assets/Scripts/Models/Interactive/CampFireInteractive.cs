/*
 * Runs a campfire that burns wood one log at a time and, each time a log burns out, turns the
 * log's energy into cooked items. Start builds a conversion panel over a two-slot source inventory
 * and a two-slot destination inventory, and wires the panel's start and stop buttons to StartFire
 * and StopFire. Update times the current log. At burn-out it banks the log's energy, lets
 * RefreshCooking spend it on cookable source items, then calls StartFire to take the next log. The
 * object can also be damaged until it is destroyed, and carried by the player through Grab and
 * Place.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Resource;
using Assets.Scripts.UI.InventoryControllers;
using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    public class CampFireInteractive : MonoBehaviour, IDestructibleThing, IInventoryThing, IBaseInteractive, IMoveable
    {
        public ParticleSystem        SmokeParticles;
        public GameObject            LightGameObject;
        /// <summary>
        /// Holds the single log that is burning. StartFire splits it off a source stack as a new
        /// one-unit holder, and Update sets it to null at burn-out.
        /// </summary>
        public ItemHolder            CurrentFuel;
        /// <summary>
        /// Holds fuel and items to cook together. Start hands this same object to the panel as its
        /// input, so a replacement made after Start is not seen by the panel.
        /// </summary>
        public InventoryBase         SourceInventory       = new InventoryBase();
        public InventoryBase         DestinationInventory  = new InventoryBase();
        public AudioSource           AudioSource;

        public GameObject       CampFirePanelPrefab;
        public float            StrengthPoints;

        /// <summary>
        /// Copied from StrengthPoints in Start, so it is the health before any Hit.
        /// </summary>
        private float            _maxHp;
        private Transform        _oldParentTransform;
        private GameManager      _gameManager;
        private ItemConvertPanel _panel;
        /// <summary>
        /// Energy banked from burnt logs and not yet spent on cooking. It carries over between logs
        /// while some campfire-cookable item remains; otherwise RefreshCooking resets it to zero.
        /// </summary>
        private float            _energyAccumulated;
        /// <summary>
        /// Seconds the current log has burned. StopFire leaves this value alone, so relighting the
        /// same log continues from where it stopped. Only Update resets it, at burn-out.
        /// </summary>
        private float            _currentBurnTime;
        private float            _currentBurnOutTime;
        private bool             _isBurning;
        private bool             _isUsing;


		public string IsNotUsingLocalization
		{
			get { return null; }
		}

        void Start()
        {
            _gameManager = FindObjectOfType<GameManager>();

            _panel = _gameManager.DisplayManager.ShowView( CampFirePanelPrefab ) as ItemConvertPanel;
            SourceInventory.MaxSlotsAmount = 2;
            DestinationInventory.MaxSlotsAmount = 2;
            SourceInventory.Init();
            DestinationInventory.Init();
            _panel.InputInventory  = SourceInventory;
            _panel.OutputInventory = DestinationInventory;
            _panel.Init( _gameManager );
            _panel.Hide();
            // StartFire and StopFire take an optional GameObject so they fit these click handlers
            // and can also be called with no argument.
            UIEventListener.Get(_panel.StartConvertButton).onClick += StartFire;
            UIEventListener.Get(_panel.StopConvertButton).onClick += StopFire;
            LightGameObject.SetActive(false);
            _maxHp = StrengthPoints;
        }

        void Update()
        {
            if (_isBurning)
            {
                _currentBurnTime += Time.deltaTime;
                if (_currentBurnTime >= _currentBurnOutTime)
                {
                    // Energy is banked before RefreshCooking so the finished log's energy can be
                    // spent at once.
                    _energyAccumulated += CurrentFuel.Item.EnergyOfBurning;
                    RefreshCooking();
                    CurrentFuel = null;
                    _currentBurnTime = 0;
                    // This must be false before StartFire runs, because StartFire returns at once
                    // while burning. With CurrentFuel null, StartFire searches the slots for the
                    // next log; if it finds none, the fire stays out.
                    _isBurning       = false;
                    SmokeParticles.Stop();
                    LightGameObject.SetActive(false);
                    AudioSource.Stop();
                    StartFire();// try to light next fuel
                }
            }
        }

        public void StartFire(GameObject go=null)
        {
            if ( _isBurning )
            {
                return;
            }
            // Relights a held log, for example after StopFire, without taking another one from the
            // slots.
            if (CurrentFuel != null && CurrentFuel.Amount > 0)
            {
                Achievements.UnlockEarnerFire();
                _currentBurnOutTime = CurrentFuel.Item.TimeOfBurning;
                _isBurning          = true;
                SmokeParticles.Play();
                LightGameObject.SetActive(true);
                AudioSource.Play();
                return;
            }

            // Takes the first wood stack in slot order. One unit moves into a new CurrentFuel
            // holder, and a slot that is emptied is set to null so the panel shows it as empty.
            // With no wood present, nothing changes.
            for (int index = 0; index < SourceInventory.Slots.Count; index++)
            {
                ItemHolder holder = SourceInventory.Slots[index];

                if (holder != null && holder.Item is WoodResource && holder.Amount > 0)
                {
                    if (CurrentFuel == null ||  CurrentFuel.Amount == 0)
                    {
                        CurrentFuel = new ItemHolder(holder.Item, 1);
                        holder.ChangeAmount( -1 );
                        _currentBurnOutTime = CurrentFuel.Item.TimeOfBurning;
                        if (holder.Amount == 0)
                        {
                            SourceInventory.Slots[index] = null;
                        }
                        _panel.Refresh();
                        _isBurning = true;
                        SmokeParticles.Play();
                        LightGameObject.SetActive(true);
                        AudioSource.Play();
                        return;
                    }
                }
            }
        }

        public void StopFire(GameObject go=null)
        {
            _isBurning = false;
            SmokeParticles.Stop();
            LightGameObject.SetActive(false);
            AudioSource.Stop();
        }

        /// <summary>
        /// Spends banked energy on at most one unit per matching slot, in slot order. An item
        /// qualifies only if it has a CookingResult and lists the Campfire converter type, and it
        /// cooks only when its EnergyToCook is strictly below the bank. Example: with a bank of 15
        /// and two slots each needing 10, slot 0 cooks and leaves 5, slot 1 does not cook, and the
        /// 5 carries to the next log.
        /// </summary>
        private void RefreshCooking()
        {
            var foundMatch = false;

            for ( int index = 0; index < SourceInventory.Slots.Count; index++ )
            {
                ItemHolder holder = SourceInventory.Slots[index];

                if ( holder != null && holder.Amount > 0 && holder.Item.CookingResult != null )
                {
                    if ( !holder.Item.ItemConverterTypes.Contains( ItemConverterType.Campfire ) )
                    {
                        continue;
                    }
                    foundMatch = true;
                    if ( holder.Item.EnergyToCook < _energyAccumulated )
                    {
                        _energyAccumulated -= holder.Item.EnergyToCook;
                        holder.ChangeAmount( -1 );
                        // Each CookingResult entry pairs an item with an amount, and each becomes
                        // a new holder in the destination inventory.
                        foreach ( var result in holder.Item.CookingResult )
                        {
                            PlaceResult(new ItemHolder(result.Key, result.Value));
                        }

                        if ( holder.Amount == 0 )
                        {
                            SourceInventory.Slots[ index ] = null;
                        }
                        _panel.Refresh();
                    }
                }
            }

            // With no cookable item present, the bank is dropped, so energy from logs burnt with
            // nothing to cook is not kept.
            if ( !foundMatch )
            {
                _energyAccumulated = 0;
            }
        }

        private void PlaceResult(ItemHolder itemHolder)
        {
            DestinationInventory.Add(itemHolder);

            _panel.Refresh();
        }

        /// <summary>
        /// Opens or closes the panel and the player's inventory HUD together. Opening refreshes the
        /// panel so it shows current slot contents.
        /// </summary>
        public bool Use()
        {
            if (_panel.IsShowing == false)
            {
                _panel.Show();
                _panel.Refresh();
                _gameManager.Player.MainHud.ShowInventory();
            }
            else
            {
                _panel.Hide();
                _gameManager.Player.MainHud.HideInventory();
            }
            return true;
        }

        public bool IsUsing()
        {
            _isUsing = false;
            if (_panel.IsShowing == true)
            {
                _isUsing = true;
            }
            return _isUsing;
        }

        public void Hide()
        {
            _panel.Hide();
        }

        /// <summary>
        /// Subtracts the hitting item's DamagePoints. At zero or below, both the panel and the
        /// campfire are destroyed.
        /// </summary>
        public void Hit(ItemHolder item)
        {
            StrengthPoints -= item.Item.DamagePoints;

            if (StrengthPoints <= 0)
            {
                SelfDestroy();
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

        /// <summary>
        /// Source comes first and destination second, the order SetInventoryList reads back.
        /// </summary>
        public System.Collections.Generic.List<InventoryBase> GetInventoryList()
        {
            return new System.Collections.Generic.List<InventoryBase>() { SourceInventory, DestinationInventory };
        }

        public void SetInventoryList(System.Collections.Generic.List<InventoryBase> inventoryList)
        {
            if (inventoryList != null && inventoryList.Count > 0)
            {
                SourceInventory     = inventoryList[0];
                DestinationInventory = inventoryList[1];
            }
        }

        /// <summary>
        /// Parents the campfire to the player's drop spawn point at zero local offset, and makes
        /// its Rigidbody kinematic so physics does not move it while carried. The former parent is
        /// kept for Place.
        /// </summary>
        public bool Grab(PlayerViewController player)
        {
            _oldParentTransform      = transform.parent;
            transform.parent = player.DropObjectSpawnPlace.transform;
            transform.localPosition  = Vector3.zero;
            transform.localRotation  = Quaternion.identity;
            GetComponent<Rigidbody>().isKinematic = true;
            return true;
        }

        /// <summary>
        /// Restores the parent stored by Grab and hands the object back to physics.
        /// </summary>
        public bool Place()
        {
            transform.parent = _oldParentTransform;
            GetComponent<Rigidbody>().isKinematic = false;
            return true;
        }

        private void SelfDestroy()
        {
            Destroy(_panel.gameObject);
            Destroy(gameObject);
        }
    }
}
