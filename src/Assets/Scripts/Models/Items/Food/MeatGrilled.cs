namespace Assets.Scripts.Models.Items.Food
{
    /// <summary>
    /// Grilled meat; it also pays for a boat trip.
    /// </summary>
    public class MeatGrilled : ConsumableItem
    {
        public MeatGrilled()
        {
            Category = ItemCategory.Food;
            Name = "Meat Grilled";
            LocalizedName = "item-meat_grilled";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "Item_Meat_Grilled";
            IsStackable = true;
            HungerEffect = 30;
        }
    }
}
