/*
 * Defines Wilson as a common interior item crafted from two leather and five fiber or bought for a
 * ShopPrice of 30, the lowest of the interior items.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// A ball with a face, learned from its recipe.
    /// </summary>
    public class Wilson : ItemBase
    {
        public Wilson()
        {
            Category = ItemCategory.Common;
            Name = "Wilson";
            LocalizedName = "item-wilson";
            LocalizedType = "item_type-other";
            Description = "item-wilson_descr";
            IconSprite = "Item_Wilson";
            // Placement uses the shared Furniture prefab and template.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furniture/Furniture";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furniture/FurnitureTemplate";
            // A CraftTime of 60 matches the bigger furniture even though the recipe takes only
            // seven ingredients in all.
            CraftTime = 60;
            ShopPrice = 30;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Leather()] = 2;
            Recipe[new Fiber()] = 5;
        }
    }
}
