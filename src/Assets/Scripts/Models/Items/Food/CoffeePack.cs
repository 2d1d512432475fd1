namespace Assets.Scripts.Models.Items.Food
{
    /// <summary>
    /// Pack of coffee: wakes the player up, and pays for a boat trip.
    /// </summary>
    public class CoffeePack : ConsumableItem
    {
        public CoffeePack()
        {
            Category = ItemCategory.Food;
            Name = "CoffeePack";
            LocalizedName = "item-coffee_pack";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "Item_Coffee_Pack";
            IsStackable = true;
            ShopPrice = 50;
            EnergyEffect = 30;
        }
    }
}
