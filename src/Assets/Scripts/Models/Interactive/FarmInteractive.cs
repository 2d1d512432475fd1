/*
 * Keeps a pen of animals: their item holders live in a ten-slot inventory, and their spawned scene
 * objects are tracked in a dictionary keyed by holder. AddAnimal loads the item's ground prefab,
 * places it at a random point in the habitat zone and links its Pig script back here.
 * SetInventoryList rebuilds the animals from a loaded inventory. A coroutine started in Start
 * ticks once a second; each tick ages every animal's item, grows its model and updates the panel's
 * age display.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Animals;
using Assets.Scripts.UI.InventoryControllers;
using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    public class FarmInteractive : MonoBehaviour, IInventoryThing, IBaseInteractive
    {
        public GameObject       PanelPrefab;
        public Transform        HabibatZone;

        public InventoryBase    Inventory { get; private set; }

        private FarmPanel       _panel;
        private bool            _isUsing;
        private GameManager     _gameManager;
        /// <summary>
        /// Maps each animal's item holder to its spawned Pig. RefreshProgress walks this map, and
        /// RemoveAnimal drops entries from it.
        /// </summary>
        private Dictionary<ItemHolder, Animal> _animals = new Dictionary<ItemHolder, Animal>();
		

		public string IsNotUsingLocalization
		{
			get { return "need_map"; }
		}

		private void Start()
        {
            if (_gameManager == null)
            {
                _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
            }

            // Inventory is created here only when SetInventoryList has not already supplied one.
            if ( Inventory == null )
            {
                Inventory = new Inventory();
                Inventory.MaxSlotsAmount = 10;
                Inventory.Init(_gameManager.Player);
            }

            _panel = _gameManager.DisplayManager.ShowView(PanelPrefab) as FarmPanel;
            _panel.Init(_gameManager, this);
            _panel.Hide();
            StartCoroutine(RefreshProgress());
        }

        public bool Use()
        {
            if ( _panel.IsShowing == false )
            {
                _panel.Show();
            }
            else
            {
                _panel.Hide();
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

        private IEnumerator RefreshProgress()
        {
            while ( true )
            {
                yield return new WaitForSeconds(1f);
                var count = 0;
                foreach ( var animal in _animals )
                {
                    animal.Key.Item.CurrentDurability--;
                    // The float cast keeps the ratio from truncating to zero. Example: with
                    // Durability 100, the scale is 0.5 at CurrentDurability 100 and 1.0 at 50, and
                    // the clamp holds it at 1.0 down to 0. An animal therefore reaches full size
                    // halfway through its durability.
                    var scaleFactor = 1 - (float)animal.Key.Item.CurrentDurability / animal.Key.Item.Durability + 0.5f;
                    scaleFactor = Mathf.Clamp( scaleFactor, 0.5f, 1f );
                    animal.Value.transform.localScale = Vector3.one * scaleFactor;
                    if ( _panel != null )
                    {
                        // count pairs the nth dictionary entry with the nth CurrentItems entry, so
                        // the panel's list must hold the animals in the same order and number. The
                        // age value runs from 0 for a new animal to 1 at zero durability.
                        _panel.CurrentItems[ count ].UpdateAge( 1 - ( (float) animal.Key.Item.CurrentDurability/animal.Key.Item.Durability ) );
                    }
                    count++;
                }
            }
        }

        public void AddAnimal(bool addToInventory = true,ItemHolder curitem=null)
        {
            // AddAnimal can run from SetInventoryList before Start, so the game manager is looked
            // up here as well.
            if (_gameManager == null)
            {
                _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
            }
            ItemHolder model = null;
            if (curitem==null)
            {
                model = FactoryManager.ItemHolderFactory.GetItem("Pig");
            }else
            {
                model = curitem;
            }
            
            var modelPrefab = Resources.Load<GameObject>( model.Item.GroundPlacementPrefab );
            var animal      = Instantiate( modelPrefab );
            animal.transform.position = GetPointInside();
            var script      = animal.GetComponent<Pig>();
            script.Interactive = this;
            script.ItemModel = model;
            script.Player    = _gameManager.Player;
            // Restored animals pass false because their holders are already in the inventory.
            // _panel is used only on this path, since it may not exist yet during a restore.
            if (addToInventory)
            {
                Inventory.Add( model );
                _panel.SetCurrentItems();
            }
            // Assigning through the indexer binds an existing holder to the newest animal instead
            // of throwing.
            _animals[ model ] = script;
        }

        public void RemoveAnimal(ItemHolder pigModel)
        {
            Inventory.Remove(pigModel);
            _animals.Remove(pigModel);
        }

        /// <summary>
        /// Picks a random x and z within half the zone's local scale around its position, ignoring
        /// rotation; a scale x of 10 gives an x offset between -5 and 5. The height comes from the
        /// active terrain, lowered by 0.1 so the animal sits just into the ground.
        /// </summary>
        private Vector3 GetPointInside()
        {
            var pos = HabibatZone.position + new Vector3( 
                Random.Range(HabibatZone.localScale.x/2, -HabibatZone.localScale.x/2), 
                0,
                Random.Range(HabibatZone.localScale.z/2, -HabibatZone.localScale.z/2));
            pos.y = Terrain.activeTerrain.SampleHeight( pos );
            pos.y = pos.y - 0.1f;
            return pos;
        }

        public void Hide()
        {
            _panel.Hide();
        }

        public List<InventoryBase> GetInventoryList()
        {
            return new List<InventoryBase>() {Inventory};
        }

        public void SetInventoryList(List<InventoryBase> inventoryList)
        {
            if (inventoryList != null && inventoryList.Count > 0)
            {
                Inventory = inventoryList[0];
                foreach ( var holder in Inventory.Slots )
                {
                    if ( holder != null && holder.Item != null )
                    {
                        // Spawns one animal per unit of the holder's Amount, all keyed by that
                        // same holder.
                        for ( int index = 0; index < holder.Amount; index++ )
                        {
                            AddAnimal(false,holder);
                        }
                    }
                }
            }
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }
    }
}
