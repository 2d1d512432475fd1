/*
 * Describes the crowbar as a tool item. The constructor sets its display keys, its in-hand prefab
 * path, damage 10, durability 50 and a recipe of four metal fragments.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Takes a building part or scenery apart in one hit.
    /// </summary>
    public class Crowbar : ItemBase
    {
        public Crowbar()
        {
            Category = ItemCategory.Tool;
            Name = "Crowbar";
            LocalizedName = "item-crowbar";
            LocalizedType = "item_type-tool";
            Description = "item_type-tool_descr";
            IconSprite = "Item_Crowbar";
            InHandPrefab = "Prefabs/Items/InHand/Crowbar";
            CraftTime = 20;
            DamagePoints = 10f;
            Durability = 50;
            // Copied after Durability is set, so a new crowbar starts at 50 of 50. Swapping the
            // two lines would copy the earlier value instead.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 4;
        }
    }
}
