/*
 * Defines the office desk as a common interior item, the target of OfficeDeskRecipe, crafted from
 * eight wood planks or bought for 150.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Office desk; its recipe is sold in the shop.
    /// </summary>
    public class OfficeDesk : ItemBase
    {
        public OfficeDesk()
        {
            Category = ItemCategory.Common;
            Name = "OfficeDesk";
            LocalizedName = "item-officedesk";
            LocalizedType = "item_type-other";
            Description = "item-officedesk_descr";
            IconSprite = "Item_Office_Desk";
            // Placement uses the shared Furniture prefab and template.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furniture/Furniture";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furniture/FurnitureTemplate";
            CraftTime = 60;
            ShopPrice = 150;
            // Every value but the names and icon matches DinnerDesk.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 8;
        }
    }
}
