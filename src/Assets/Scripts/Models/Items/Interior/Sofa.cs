/*
 * Defines the sofa as a common interior item that sets no recipe or craft time, only a ShopPrice
 * of 250.
 */
namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Sofa, sold in the shop.
    /// </summary>
    public class Sofa : ItemBase
    {
        public Sofa()
        {
            Category = ItemCategory.Common;
            Name = "Sofa";
            LocalizedName = "item-sofa";
            LocalizedType = "item_type-other";
            Description = "item-sofa_descr";
            IconSprite = "Item_Sofa";
            // Placement uses the shared Furniture prefab and template.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furniture/Furniture";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furniture/FurnitureTemplate";
            ShopPrice = 250;
        }
    }
}
