namespace Assets.Scripts.Models.Items.Food
{
    /// <summary>
    /// Raw meat taken from killed animals; eating it raw hurts a little.
    /// </summary>
    public class Meat : ConsumableItem
    {
        public Meat()
        {
            Category = ItemCategory.Food;
            Name = "Meat";
            LocalizedName = "item-meat";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "Item_Meat";
            IsStackable = true;
            HungerEffect = 10;
            HealthEffect = -5;
        }
    }
}
