/*
 * Stackable seedling placed in a garden with the Corn prefab. Its GardenResult pairs a new EarCorn
 * with 2, making it the only seed here that yields more than 1.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Seedling.Corn
{
    public class SeedCorn : ConsumableItem
    {
        public SeedCorn(int currentDurability = -1)
        {
            Category = ItemCategory.Seedling;
            IsStackable = true;

            Name = "SeedCorn";
            LocalizedName = "seed_corn";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "corn_seed_icon";
            Prefab = "Prefabs/Items/Seedling/Seed/Seed";
            GardenPlacedPrefab = "Prefabs/Items/Environment/Corn/Corn";
            // Among the seeds here, only this one sets GardenPlacedPrefabIsSingle. The others
            // leave it at its inherited value.
            GardenPlacedPrefabIsSingle = true;

            ShopPrice = 8;
            // This is set before CurrentDurability reads it, so the default argument of -1 yields
            // 1200.
            Durability = 1200;
            CurrentDurability = currentDurability == -1 ? Durability : currentDurability;
            GardenResult = new Dictionary<ItemBase, int>
            {
                { new EarCorn(),2 }
            };
            HungerEffect = 2f;
        }
    }
}
