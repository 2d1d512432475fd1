/*
 * Makes a world object act as a container with its own inventory that can be hit, broken and
 * carried. Init fills the inventory once, either from Start when SelfInit is set or from a caller
 * that passes the game manager. SetInventoryList can hand over an inventory beforehand, and Init
 * then keeps it. Breaking the box drops each filled slot into the world at the box position. Grab
 * and Place move the box between the player's hold point and its former parent.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Models
{
    /// <summary>
    /// Базовый класс сумки
    /// </summary>
    public class InventoryBox : MonoBehaviour, IDestructibleThing, IInventoryThing, Assets.Scripts.Models.Interactive.IMoveable
    {
        /// <summary>
        /// Класс игрока
        /// </summary>
        public PlayerViewController Player;
        /// <summary>
        /// Наименование предмета
        /// </summary>
        public string Name;
        /// <summary>
        /// Количество слотов в сумке
        /// </summary>
        public int MaxSlots;
        /// <summary>
        /// Maps an item name to an amount; Init turns these into items only when it creates a new
        /// inventory.
        /// </summary>
        public Dictionary<string, int> InitialItems;
        /// <summary>
        /// When set, Start finds the game manager and initialises the box itself; otherwise other
        /// code must call Init.
        /// </summary>
        public bool SelfInit;
        /// <summary>
        /// Прочность коробки
        /// </summary>
        public float StrengthPoints;
        /// <summary>
        /// When set, Hit and SelfDestroy do nothing.
        /// </summary>
        public bool Undestroyable;
        /// <summary>
        /// Инвентарь коробки
        /// </summary>
        protected InventoryBase Inventory;

        /// <summary>
        /// Parent saved by Grab and restored by Place.
        /// </summary>
        protected Transform _oldParentTransform;

        /// <summary>
        /// Класс игрового менеджера
        /// </summary>
        protected GameManager _gameManager;

        protected float _maxHp;

        /// <summary>
        /// Guards Init so that repeated calls keep the existing inventory and game manager.
        /// </summary>
        protected bool _initialized;

        void Start()
        {
            if (SelfInit)
            {
                FindGameManager();
                Init(_gameManager);
            }
            // Runs after Init, so the maximum is the strength value present at start.
            _maxHp = StrengthPoints;
        }

        protected void FindGameManager()
        {
            _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        }

        /// <summary>
        /// Инициализация коробки
        /// </summary>
        /// <param name="gameManager">Менеджер игры</param>
        public virtual void Init(GameManager gameManager)
        {
            if (_initialized)
            {
                return;
            }
            _gameManager = gameManager;
            if (string.IsNullOrEmpty(Name))
            {
                Name = "Box";
            }
            // A non-null inventory here came from SetInventoryList or an earlier setup and is kept
            // as it is.
            if (Inventory == null)
            {
                Inventory = new Inventory();
                Inventory.MaxSlotsAmount = MaxSlots;
                Inventory.Init();
                if (InitialItems != null)
                {
                    foreach (var item in InitialItems)
                    {
                        // Each entry becomes one holder from the item factory; a key K with value
                        // 5 adds one holder of K with amount 5.
                        Inventory.Add(FactoryManager.ItemHolderFactory.GetItem(item.Key, item.Value));
                    }
                }
            }
            _initialized = true;
        }

        /// <summary>
        /// Возвращает инвентарь
        /// </summary>
        /// <returns></returns>
        public InventoryBase GetInventory()
        {
            return Inventory;
        }

        /// <summary>
        /// Ударить по объекту
        /// </summary>
        /// <param name="item">Инструмент которым наносится урон</param>
        public void Hit(ItemHolder item)
        {
            if (Undestroyable)
                return;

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

        void SelfDestroy()
        {
            if (Undestroyable)
                return;

            // A box that never got Init has no game manager yet, and one is needed to spawn the
            // dropped items.
            if (_gameManager == null)
                FindGameManager();

            var position = gameObject.transform.position;
            // Empty slots and holders without an item are skipped; all dropped items share the box
            // position.
            foreach (var item in Inventory.Slots)
            {
                if (item!=null && item.Item!=null)
                {
                    _gameManager.WorldObjectsCreator.CreateWorldItem(item, position, Vector3.zero);
                }
            }
            Destroy(gameObject);
        }

        public List<InventoryBase> GetInventoryList()
        {
            var result = new List<InventoryBase>();
            // Resyncs the inventory's slot count with MaxSlots before handing the inventory out.
            Inventory.MaxSlotsAmount = MaxSlots;
            result.Add(Inventory);
            return result;
        }

        public void SetInventoryList(List<InventoryBase> inventoryList)
        {
            if (inventoryList != null && inventoryList.Count > 0)
            {
                // Only the first list entry is used; a null or empty list leaves the current
                // inventory in place.
                Inventory = inventoryList[0];
            }
        }

        public bool Grab(PlayerViewController player)
        {
            _oldParentTransform = transform.parent;
            transform.parent = player.DropObjectSpawnPlace.transform;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            // Kinematic so that physics does not move the box while it hangs from the player.
            GetComponent<Rigidbody>().isKinematic = true;
            return true;
        }

        public virtual bool Place()
        {
            // The box keeps its current world position under the old parent, and physics takes
            // over again.
            transform.parent = _oldParentTransform;
            GetComponent<Rigidbody>().isKinematic = false;
            return true;
        }
    }
}
