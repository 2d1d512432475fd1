/*
 * Stackable seedling placed in a garden with the Carrot prefab. Its GardenResult pairs a new
 * Carrot with 1, at shop price 8 and HungerEffect 1.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Seedling.Carrot
{
    public class SeedCarrot : ConsumableItem
    {
        /// <summary>
        /// The default of -1 gives full durability. Any other value, 0 included, is kept as passed.
        /// </summary>
        public SeedCarrot(int currentDurability = -1)
        {
            Category = ItemCategory.Seedling;
            IsStackable = true;

            Name = "SeedCarrot";
            LocalizedName = "seed_carrot";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "carrot_seed_icon";
            Prefab = "Prefabs/Items/Seedling/Seed/Seed";
            GardenPlacedPrefab = "Prefabs/Items/Environment/Carrot/Carrot";

            ShopPrice = 8;
            // This is read by the next line, so it must come first. At 900 it is the shortest seed
            // durability here, compared with 1000, 1200 and 1800.
            Durability = 900;
            CurrentDurability = currentDurability == -1 ? Durability : currentDurability;
            GardenResult = new Dictionary<ItemBase, int>
            {
                { new Carrot(),1 }
            };
            HungerEffect = 1f;
        }
    }
}
