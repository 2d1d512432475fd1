/*
 * Sets up a stackable food consumable with hunger effect 6, thirst effect 8 and no health effect.
 * It assigns no recipe, craft time or price, so those stay as ItemBase leaves them.
 */
namespace Assets.Scripts.Models.Items.Food
{
    public class Berry : ConsumableItem
    {
        public Berry()
        {
            Category = ItemCategory.Food;
            IsStackable = true;
            Name = "Berry";
            LocalizedName = "berry";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "berry_icon";
            Prefab = "Prefabs/Items/Environment/Berry/Berry";
            HungerEffect = 6;
            ThirstEffect = 8;
        }
    }
}
