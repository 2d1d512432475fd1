/*
 * Stackable resource item with craft time 5 and shop price 20. ClayResource lists it with a count
 * of 2 as its furnace CookingResult, and BrickPackage sells it at 20 each.
 */
namespace Assets.Scripts.Models.Items.Resource
{
    public class Brick : ItemBase
    {
        public Brick()
        {
            Category = ItemCategory.Resource;
            IsStackable = true;

            Name = "Brick";
            LocalizedName = "item-brick";
            LocalizedType = "item_type-resource";
            Description = "item_type-resource_descr";
            IconSprite = "brick_icon";
            CraftTime = 5;
            ShopPrice = 20;
        }
    }
}
