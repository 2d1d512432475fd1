/*
 * Defines fish as a stackable consumable food item whose one gameplay value set here is a
 * HungerEffect of 15, with no recipe or craft time.
 */
namespace Assets.Scripts.Models.Items.Food
{
    /// <summary>
    /// Fish caught in a fish trap.
    /// </summary>
    public class Fish : ConsumableItem
    {
        public Fish()
        {
            Category = ItemCategory.Food;
            Name = "Fish";
            LocalizedName = "item-fish";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "Item_Fish";
            IsStackable = true;
            HungerEffect = 15;
        }
    }
}
