/*
 * Holds a survivor's six stats plus oxygen and applies item use to them. Init refills the stats
 * and sets oxygen and its decline rates. UseConsumableItem adds an item's effects through
 * ChangeStat, takes one unit from the holder and may return a packing item to Inventory. When
 * given a GameManager, it also plays eat or drink sounds and starts the poisoning coroutine.
 * Unity's Update passes each frame's delta time to the OnUpdate hook, which does nothing here.
 */
using System;
using System.Collections;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Сlothing.Backpacks;
using UnityEngine;

namespace Assets.Scripts.Models
{

    public class Character : MonoBehaviour
    {
        /// <summary>
        /// Stats changed through ChangeStat stay within 0 to 100; values set directly through the
        /// public setters are not clamped.
        /// </summary>
        public float Health { get; set; }
        public float Hunger { get; set; }
        public float Thirst { get; set; }
        public float Energy { get; set; }
        public float Comfort { get; set; }
        public float Mood { get; set; }
        public float O2Level { get; set; }
                
        public float HungerLifeDecSpeed { get; protected set; }
        public float ThirstLifeDecSpeed { get; protected set; }
        public float O2LifeDecSpeed { get; protected set; }

        [HideInInspector]
        public BackpackType BackpackType;

        public Inventory Inventory;

        public GameObject ConstructionTemplate;
        public GameObject CurrentHandWeapon;
        public GameObject CurrentGroundPlacementObject;
        public string CurrentCraftItem;
        public DateTime StartCraftTime;
        public int currentCraftItemAmount;

        /// <summary>
        /// Call this before the stats are read, since a fresh component holds them at 0. The
        /// gameManager argument is not read here.
        /// </summary>
        public virtual void Init(GameManager gameManager = null)
        {
            RefillCharacteristic();

            O2Level = 100;

            HungerLifeDecSpeed = 0.5f;
            ThirstLifeDecSpeed = 0.5f;
            O2LifeDecSpeed = 3f;
        }

        public void RefillCharacteristic()
        {
            Health = 100;
            Hunger = 100;
            Thirst = 100;
            Energy = 100;
            Comfort = 100;
            Mood = 100;
        }

        /// <summary>
        /// Passes no GameManager, so no sound or poisoning animation follows, and the bool result
        /// is dropped.
        /// </summary>
        public virtual void UseItem(ItemHolder itemHolder)
        {
            UseConsumableItem(itemHolder);
        }

        public bool UseConsumableItem(ItemHolder itemHolder, GameManager gameManager = null)
        {
            // Needs a usable ConsumableItem with at least one unit. Anything else, including a
            // null holder or item, leaves all state untouched and returns false.
            if (itemHolder?.Item != null && itemHolder.Item.Usable && itemHolder.Amount > 0 && itemHolder.Item is ConsumableItem)
            {
                var consumableItem = itemHolder.Item as ConsumableItem;

                Health = ChangeStat(Health, consumableItem.HealthEffect);
                Hunger = ChangeStat(Hunger, consumableItem.HungerEffect);
                Thirst = ChangeStat(Thirst, consumableItem.ThirstEffect);
                Energy = ChangeStat(Energy, consumableItem.EnergyEffect);
                Comfort = ChangeStat(Comfort, consumableItem.ComfortEffect);
                Mood = ChangeStat(Mood, consumableItem.MoodEffect);

                itemHolder.ChangeAmount(-1);

                // A packed item gives back one unit of its PackingItem to Inventory, which must be
                // assigned.
                if (itemHolder.Item.IsFullPacking)
                {
                    Inventory.Add(FactoryManager.ItemHolderFactory.GetItem(itemHolder.Item.PackingItem, 1));
                }

                if (gameManager != null)
                {
                    // Eating takes precedence over drinking: an item with positive hunger and
                    // thirst effects plays only player_eat.
                    if (consumableItem.HungerEffect > 0)
                    {
                        gameManager.SoundManager.PlaySound("player_eat");
                    }
                    else if (consumableItem.ThirstEffect > 0)
                    {
                        gameManager.SoundManager.PlaySound("player_drink");
                    }

                    // A negative health effect counts as poisoning. The base coroutine ends at
                    // once, so only an override shows anything.
                    if (consumableItem.HealthEffect < 0)
                    { 
                        StartCoroutine(ShowPoisoningEffectAnimation());
                    }
                }
                return true;
            }

            return false;
        }

        public bool UseEquipmentItem(ItemHolder itemHolder)
        {
            // Expects a non-null holder and item. Grenade and C4 match by name, so they are used
            // up even when they are not an EquipmentItem. No stat changes here.
            if (itemHolder.Item is EquipmentItem || itemHolder.Item.Name == "Grenade" || itemHolder.Item.Name == "C4")
            {
                itemHolder.ChangeAmount(-1);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clamps to 0..100 both before and after adding. For example, 90 + 25 gives 100, and a
        /// stored -5 plus 10 gives 10, not 5.
        /// </summary>
        protected float ChangeStat(float statItem, float changeAmount)
        {
            if (statItem < 0)
            {
                statItem = 0;
            }

            statItem = statItem + changeAmount;

            if (statItem < 0)
            {
                statItem = 0;
            }
            if (statItem > 100)
            {
                statItem = 100;
            }

            return statItem;
        }

        void Update()
        {
            OnUpdate(Time.deltaTime);
        }

        protected virtual void OnUpdate(float deltaTime)
        {
        }

        protected virtual IEnumerator ShowPoisoningEffectAnimation()
        {
            yield break;
        }
    }
}
