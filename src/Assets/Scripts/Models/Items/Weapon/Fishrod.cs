/*
 * Describes the fishing rod as a tool item, with its display keys, in-hand prefab, durability 100
 * and a recipe of three wood and two rope.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Fishing rod, shown by the player's fishing controller.
    /// </summary>
    public class Fishrod : ItemBase
    {
        public Fishrod()
        {
            Category = ItemCategory.Tool;
            Name = "Fishrod";
            LocalizedName = "item-fishrod";
            LocalizedType = "item_type-tool";
            Description = "item_type-tool_descr";
            IconSprite = "Item_Fishrod";
            InHandPrefab = "Prefabs/Items/InHand/Fishrod";
            CraftTime = 20;
            Durability = 100;
            // Follows Durability so that a new rod starts at full durability, 100 of 100; it is
            // the only tool here that sets no DamagePoints.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 3;
            Recipe[new Rope()] = 2;
        }
    }
}
