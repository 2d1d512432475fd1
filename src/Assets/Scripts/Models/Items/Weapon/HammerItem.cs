/*
 * Describes the hammer as a tool item, with its display keys, in-hand prefab, damage 30,
 * durability 300 and a recipe of two wood and three metal fragments.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Heavy tool that hits buildings hard.
    /// </summary>
    public class HammerItem : ItemBase
    {
        public HammerItem()
        {
            Category = ItemCategory.Tool;
            Name = "Hammer";
            LocalizedName = "item-hammer";
            LocalizedType = "item_type-tool";
            Description = "item_type-tool_descr";
            IconSprite = "Item_Hammer";
            InHandPrefab = "Prefabs/Items/InHand/Hammer";
            CraftTime = 20;
            DamagePoints = 30f;
            Durability = 300;
            // Must come after the Durability line, so a new hammer begins at 300 of 300.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 2;
            Recipe[new MetalFragment()] = 3;
        }
    }
}
