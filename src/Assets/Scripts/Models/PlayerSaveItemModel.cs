/*
 * Holds one saved game as plain public fields that fastJSON maps to and from JSON. Two small
 * records go with it, one for item names and one for inventory stacks. The static parser turns a
 * JSON string back into the model.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Models.MapConstructions;
using fastJSON;

namespace Assets.Scripts.Models
{
    /// <summary>
    /// One save of the game, kept as JSON: the player, the buildings and placed items, the
    /// inventory, conditions, recipes, the craft in progress, the clock and the counters.
    /// </summary>
    public class PlayerSaveItemModel
    {
        public Dictionary<string, float> Stats;
        /// <summary>
        /// Kept as an int, not as a BackpackType value like the one the backpack items set.
        /// </summary>
        public int BackpackType;
        public bool OnBed;
        public DateTime LogoutTs;
        public List<float> Position;
        public List<float> Rotation;
        public List<ConstructionSquare> ConstructionSquares;
        public List<GroundItemSaveModel> GroundItems;
        public InventorySaveModel PlayerInventory;
        public Dictionary<string, float> CurrentCraft;
        public Dictionary<string, bool> Conditions;
        public List<ItemBaseSaveModel> LearnedRecipes;
        /// <summary>
        /// The craft start time is kept as a string, not as a DateTime like LogoutTs.
        /// </summary>
        public string StartCraftTime;
        public string CurrentCraftItem;
        public int CurrentCraftItemAmount;
        public float CurrentCycleTime;
        public string LastIslandName;
        public int AmountDaysOnIslands;
        public int AmountHours;
        public int AmountKilledZombies;
        public int AmountFelledTrees;
        public int AmountRobbedIslands;
        public int AmountMadeSteps;
        public int DiaryPortal;
        public int DiaryHelicopter;
        public int PortalOpened;
        public int CloudSaveId;

        public static PlayerSaveItemModel ParseJsonStringToSaveItemModel(string json)
        {
            // ToObject builds the object from the type given, and the cast returns it as a
            // PlayerSaveItemModel.
            return (PlayerSaveItemModel)JSON.Instance.ToObject(json, typeof(PlayerSaveItemModel));
        }
    }

    public class ItemBaseSaveModel
    {
        public string ItemName;
    }

    /// <summary>
    /// A stack in a saved inventory: the item's name, how many of it there are, and its current
    /// durability.
    /// </summary>
    public class ItemHolderSaveModel
    {
        public string ItemName;
        public int Amount;
        public int CurrentDurability;
    }
}
