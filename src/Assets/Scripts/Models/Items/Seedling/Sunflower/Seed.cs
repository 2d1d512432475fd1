/*
 * Sunflower seed: a stackable seedling that can be planted to grow one Sunflower through
 * GardenResult. It can also be cooked at the Campfire into one GrilledSeed, and it has
 * HungerEffect 2.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Seedling.Sunflower
{
    public class Seed : ConsumableItem
    {
        /// <summary>
        /// A value of -1 means full durability, which is 1000. Any other value, including 0 or
        /// another negative, is kept.
        /// </summary>
        public Seed(int currentDurability = -1)
        {
            Category = ItemCategory.Seedling;
            IsStackable = true;

            Name = "Seed";
            LocalizedName = "seed";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "seed_icon";
            Prefab = "Prefabs/Items/Seedling/Seed/Seed";
            GardenPlacedPrefab = "Prefabs/Items/Environment/Sunflower/Sunflower";

            ShopPrice = 8;
            // This must come before CurrentDurability, because its default case copies this value.
            Durability = 1000;
            CurrentDurability = currentDurability == -1 ? Durability : currentDurability;
            ItemConverterTypes = new List<ItemConverterType> { ItemConverterType.Campfire };
            CookingResult = new Dictionary<ItemBase, int>
            {
                { new GrilledSeed(),1 }
            };
            // Only this seed has both a GardenResult and a CookingResult.
            GardenResult = new Dictionary<ItemBase, int> { { new Sunflower(), 1 } };
            HungerEffect = 2f;
        }

    }

}
