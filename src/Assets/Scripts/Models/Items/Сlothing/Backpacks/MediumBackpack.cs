/*
 * Describes the medium backpack as a clothing item with BackpackType Medium. It is crafted in 120,
 * the longest craft time here, from ten leather and five rope.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing.Backpacks
{
    /// <summary>
    /// Crafting it gives the player the medium backpack: 16 slots instead of 12.
    /// </summary>
    public class MediumBackpack : BackpackBase
    {
        public MediumBackpack()
        {
            Category = ItemCategory.Сlothing;
            Name = "MediumBackpack";
            LocalizedName = "item-medium_backpack";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Medium_Backpack";
            CraftTime = 120;
            // Sets BackpackType instead of the ClothingCategory, item effect and durability that
            // the other clothing items here set.
            BackpackType = BackpackType.Medium;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Leather()] = 10;
            Recipe[new Rope()] = 5;
        }
    }
}
