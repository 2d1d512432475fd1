/*
 * Describes cloth pants in ClothingCategory Pants, with a damage resistance effect of 10,
 * durability 100 and a recipe of five cloth.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Cloth pants: 10 percent off every hit.
    /// </summary>
    public class Pants : ItemBase
    {
        public Pants()
        {
            Category = ItemCategory.Сlothing;
            Name = "Pants";
            LocalizedName = "item-pants";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Pants";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Pants;
            // Twice the cloth boots' and cap's 5, and below the leather pants' 15.
            ItemEffect = new ItemEffectDamageResistance(10);
            Durability = 100;
            // Follows Durability, so new pants start at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Cloth()] = 5;
        }
    }
}
