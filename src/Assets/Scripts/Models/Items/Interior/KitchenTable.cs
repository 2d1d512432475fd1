/*
 * Defines the kitchen table as a common interior item crafted from six wood planks or bought for a
 * ShopPrice of 80.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Kitchen table.
    /// </summary>
    public class KitchenTable : ItemBase
    {
        public KitchenTable()
        {
            Category = ItemCategory.Common;
            Name = "KitchenTable";
            LocalizedName = "item-kitchentable";
            LocalizedType = "item_type-other";
            Description = "item-kitchentable_descr";
            IconSprite = "Item_Kitchen_Table";
            // Placement uses the shared Furniture prefab and template.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furniture/Furniture";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furniture/FurnitureTemplate";
            CraftTime = 60;
            // Its price and plank count sit between the chair's 50 and four planks and the dinner
            // desk's 150 and eight.
            ShopPrice = 80;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 6;
        }
    }
}
