/*
 * Describes the sledgehammer as a tool with damage 60, the highest of the items here. It has
 * durability 300 and a recipe of three wood and eight metal fragments.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// The hardest-hitting tool against buildings.
    /// </summary>
    public class SledgehammerItem : ItemBase
    {
        public SledgehammerItem()
        {
            Category = ItemCategory.Tool;
            Name = "Sledgehammer";
            LocalizedName = "item-sledgehammer";
            LocalizedType = "item_type-tool";
            Description = "item_type-tool_descr";
            IconSprite = "Item_Sledgehammer";
            InHandPrefab = "Prefabs/Items/InHand/Sledgehammer";
            CraftTime = 20;
            DamagePoints = 60f;
            Durability = 300;
            // Set after Durability, so a new sledgehammer starts at 300 of 300.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 3;
            Recipe[new MetalFragment()] = 8;
        }
    }
}
