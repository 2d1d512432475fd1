/*
 * Defines the dinner desk as a common interior item, the target of DinnerDeskRecipe, crafted from
 * eight wood planks or bought for a ShopPrice of 150.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Dinner table; its recipe is sold in the shop.
    /// </summary>
    public class DinnerDesk : ItemBase
    {
        public DinnerDesk()
        {
            Category = ItemCategory.Common;
            Name = "DinnerDesk";
            LocalizedName = "item-dinnerdesk";
            LocalizedType = "item_type-other";
            Description = "item-dinnerdesk_descr";
            IconSprite = "Item_Dinner_Desk";
            // Placement uses the shared Furniture prefab and template.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furniture/Furniture";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furniture/FurnitureTemplate";
            CraftTime = 60;
            ShopPrice = 150;
            // OfficeDesk sets the same eight planks, craft time of 60 and price of 150.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 8;
        }
    }
}
