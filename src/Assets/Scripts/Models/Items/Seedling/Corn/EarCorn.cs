/*
 * Stackable food consumable with HungerEffect 6 that the Campfire converter type can cook. Its
 * CookingResult pairs a new Popcorn with 10, and SeedCorn yields 2 of it.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Seedling.Corn
{
    public class EarCorn : ConsumableItem
    {
        public EarCorn()
        {
            Category = ItemCategory.Food;
            IsStackable = true;

            Name = "EarCorn";
            LocalizedName = "ear_corn";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "corn_icon";
            Prefab = "Prefabs/Items/Seedling/Seed/Seed";
            GardenPlacedPrefab = "Prefabs/Items/Environment/Sunflower/Sunflower";

            ShopPrice = 5;
            // Only the Campfire is listed. Ten Popcorn at HungerEffect 3 each add up to 30,
            // compared with 6 for the ear itself.
            ItemConverterTypes = new List<ItemConverterType> { ItemConverterType.Campfire };
            CookingResult = new Dictionary<ItemBase, int>
            {
                { new Popcorn(),10 }
            };
            HungerEffect = 6;
        }

    }
}
