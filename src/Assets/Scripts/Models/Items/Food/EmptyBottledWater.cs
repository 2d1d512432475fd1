namespace Assets.Scripts.Models.Items.Food
{
    /// <summary>
    /// The bottle left after drinking; the well fills it again.
    /// </summary>
    public class EmptyBottledWater : ItemBase
    {
        public EmptyBottledWater()
        {
            Category = ItemCategory.Food;
            Name = "Empty Bottled Water";
            LocalizedName = "item-empty_bottled_water";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "Empty_Water_Bottle";
            IsStackable = true;
            IsEmptyPacking = true;
            PackingItem = "Bottled Water";
        }
    }
}
