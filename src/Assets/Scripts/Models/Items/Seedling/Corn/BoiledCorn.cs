/*
 * Stackable food consumable with shop price 5 and HungerEffect 10. It carries the shared seed
 * prefab and the Sunflower garden prefab but has no garden or cooking result of its own.
 */
namespace Assets.Scripts.Models.Items.Seedling.Corn
{
    public class BoiledCorn : ConsumableItem
    {
        public BoiledCorn()
        {
            Category = ItemCategory.Food;
            IsStackable = true;

            Name = "BoiledCorn";
            LocalizedName = "boiled_corn";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "boiled corn_icon";
            Prefab = "Prefabs/Items/Seedling/Seed/Seed";
            GardenPlacedPrefab = "Prefabs/Items/Environment/Sunflower/Sunflower";

            ShopPrice = 5;
            HungerEffect = 10;
        }
    }
}
