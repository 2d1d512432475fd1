/*
 * Stackable food consumable with shop price 5 and HungerEffect 3. EarCorn yields 10 of it at the
 * Campfire, and it carries the shared seed and Sunflower garden prefabs.
 */
namespace Assets.Scripts.Models.Items.Seedling.Corn
{
    public class Popcorn : ConsumableItem
    {
        public Popcorn()
        {
            Category = ItemCategory.Food;
            IsStackable = true;

            Name = "Popcorn";
            LocalizedName = "popcorn";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "popcorn_icon";
            Prefab = "Prefabs/Items/Seedling/Seed/Seed";
            GardenPlacedPrefab = "Prefabs/Items/Environment/Sunflower/Sunflower";

            ShopPrice = 5;
            HungerEffect = 3;
        }
    }
}
