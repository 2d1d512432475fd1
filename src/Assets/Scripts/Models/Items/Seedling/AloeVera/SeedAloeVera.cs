/*
 * Stackable seedling that can be placed in a garden, with its own placed prefab. Its GardenResult
 * pairs a new AloeVera with 1, and it has HungerEffect 2.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Seedling.AloeVera
{
    public class SeedAloeVera : ConsumableItem
    {
        /// <summary>
        /// The default of -1 means a new seed at full durability. Any other value, including 0 or
        /// another negative, is stored unchanged.
        /// </summary>
        public SeedAloeVera(int currentDurability = -1)
        {
            Category = ItemCategory.Seedling;
            IsStackable = true;

            Name = "SeedAloeVera";
            LocalizedName = "seed_aloe_vera";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "default_seed_icon";
            Prefab = "Prefabs/Items/Seedling/Seed/Seed";
            GardenPlacedPrefab = "Prefabs/Items/Environment/AloeVera/AloeVera";

            ShopPrice = 10;
            // This must be set before the next line, which reads it. With the default argument,
            // CurrentDurability becomes 1800.
            Durability = 1800;
            CurrentDurability = currentDurability == -1 ? Durability : currentDurability;
            GardenResult = new Dictionary<ItemBase, int>
            {
                { new AloeVera(),1 }
            };
            HungerEffect = 2f;
        }
    }
}
