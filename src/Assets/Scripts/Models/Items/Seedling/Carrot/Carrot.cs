/*
 * Stackable food consumable with shop price 5 and HungerEffect 10. It carries the shared seed
 * prefab and the Sunflower garden prefab, and SeedCarrot yields one of it through its
 * GardenResult.
 */
namespace Assets.Scripts.Models.Items.Seedling.Carrot
{
    public class Carrot : ConsumableItem
    {
        public Carrot()
        {
            Category = ItemCategory.Food;
            IsStackable = true;
            Name = "Carrot";
            LocalizedName = "carrot";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "carrot_icon";
            Prefab = "Prefabs/Items/Seedling/Seed/Seed";
            GardenPlacedPrefab = "Prefabs/Items/Environment/Sunflower/Sunflower";

            ShopPrice = 5;
            HungerEffect = 10;
        }
    }
}
