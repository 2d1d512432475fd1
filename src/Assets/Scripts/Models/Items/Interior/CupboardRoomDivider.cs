/*
 * Defines the room-divider cupboard as a common interior item that RoomDeviderRecipe names as its
 * RecipeItem; it is crafted from ten wood planks or bought for 200.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Cupboard that divides a room; its recipe is sold in the shop.
    /// </summary>
    public class CupboardRoomDivider : ItemBase
    {
        public CupboardRoomDivider()
        {
            Category = ItemCategory.Common;
            Name = "CupboardRoomDivider";
            LocalizedName = "item-cupboardroomdivider";
            LocalizedType = "item_type-other";
            Description = "item-cupboardroomdivider_descr";
            IconSprite = "Item_Cupboard_Room_Divider";
            // It places through the shared Furniture prefab and template, like the closed
            // cupboard.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furniture/Furniture";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furniture/FurnitureTemplate";
            CraftTime = 60;
            ShopPrice = 200;
            // Its craft values equal CupboardClosed's, but each class sets its own, so changing
            // one leaves the other as it is.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 10;
        }
    }
}
