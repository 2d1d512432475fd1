/*
 * Defines the coffee table as a common interior item that is given only a ShopPrice of 100, with
 * no recipe or craft time set here.
 */
namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Coffee table, sold in the shop.
    /// </summary>
    public class CoffeeTable : ItemBase
    {
        public CoffeeTable()
        {
            Category = ItemCategory.Common;
            Name = "CoffeeTable";
            LocalizedName = "item-coffeetable";
            LocalizedType = "item_type-other";
            Description = "item-coffeetable_descr";
            IconSprite = "Item_Coffee_Table";
            // Placement uses the shared Furniture prefab and template.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Furniture/Furniture";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Furniture/FurnitureTemplate";
            ShopPrice = 100;
        }
    }
}
