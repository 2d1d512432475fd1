/*
 * Describes leather pants in ClothingCategory Pants, with a damage resistance effect of 15,
 * durability 100 and a recipe of five leather.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Leather pants: 15 percent off every hit.
    /// </summary>
    public class LeatherPants : ItemBase
    {
        public LeatherPants()
        {
            Category = ItemCategory.Сlothing;
            Name = "LeatherPants";
            LocalizedName = "item-leatherpants";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Leather_Pants";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Pants;
            // 15 against the cloth pants' 10, for five leather instead of five cloth.
            ItemEffect = new ItemEffectDamageResistance(15);
            Durability = 100;
            // Follows Durability, so new pants start at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Leather()] = 5;
        }
    }
}
