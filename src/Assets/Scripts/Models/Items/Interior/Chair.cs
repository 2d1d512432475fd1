/*
 * Defines the chair as a common interior item that is crafted from four wood planks or bought for
 * a ShopPrice of 50.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Wooden chair.
    /// </summary>
    public class Chair : ItemBase
    {
        public Chair()
        {
            Category = ItemCategory.Common;
            Name = "Chair";
            LocalizedName = "item-chair";
            LocalizedType = "item_type-other";
            Description = "item-chair_descr";
            IconSprite = "Item_Chair";
            // The chair shares the generic Furniture placement prefab and template with the
            // tables, cupboards, sofa and Wilson.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furniture/Furniture";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furniture/FurnitureTemplate";
            CraftTime = 60;
            ShopPrice = 50;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 4;
        }
    }
}
