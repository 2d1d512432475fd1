/*
 * Stackable food consumable with shop price 5. The only effect it sets is HealthEffect 12, and
 * SeedAloeVera yields one of it through its GardenResult.
 */
namespace Assets.Scripts.Models.Items.Seedling.AloeVera
{
    public class AloeVera : ConsumableItem
    {
        public AloeVera()
        {
            Category = ItemCategory.Food;
            IsStackable = true;

            Name = "AloeVera";
            LocalizedName = "aloe_vera";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "aloe_vera_icon";

            ShopPrice = 5;
            HealthEffect = 12;
        }
    }
}
