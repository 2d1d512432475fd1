/*
 * Defines the closed cupboard as a common interior item crafted from ten wood planks or bought for
 * 200; ClosedCupboardRecipe names it as its RecipeItem.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Closed cupboard; its recipe is sold in the shop.
    /// </summary>
    public class CupboardClosed : ItemBase
    {
        public CupboardClosed()
        {
            Category = ItemCategory.Common;
            Name = "CupboardClosed";
            LocalizedName = "item-cupboardclosed";
            LocalizedType = "item_type-other";
            Description = "item-cupboardclosed_descr";
            IconSprite = "Item_Cupboard_Closed";
            // Placement goes through the shared Furniture prefab and its template.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furniture/Furniture";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furniture/FurnitureTemplate";
            CraftTime = 60;
            ShopPrice = 200;
            // The recipe matches CupboardRoomDivider's ten wood planks, with the same craft time
            // and price.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 10;
        }
    }
}
