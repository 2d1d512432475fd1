/*
 * Stackable food consumable with HungerEffect 6, grown from Seed, that the Campfire converter type
 * can cook. Its CookingResult pairs a new GrilledSeed with 20.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Seedling.Sunflower
{
    public class Sunflower : ConsumableItem
    {
        public Sunflower()
        {
            Category = ItemCategory.Food;
            IsStackable = true;

            Name = "Sunflower";
            LocalizedName = "sunflower";
            LocalizedType = "item_type-food";
            Description = "item_type-food_descr";
            IconSprite = "sunflower_icon";
            ShopPrice = 5;
            ItemConverterTypes = new List<ItemConverterType> { ItemConverterType.Campfire };
            // Twenty GrilledSeed at HungerEffect 4 each add up to 80, compared with 6 for the raw
            // Sunflower.
            CookingResult = new Dictionary<ItemBase, int>
            {
                { new GrilledSeed(),20 }
            };
            HungerEffect = 6;
        }


    }

}
