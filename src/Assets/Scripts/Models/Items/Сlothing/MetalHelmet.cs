/*
 * Describes the metal helmet in ClothingCategory Hat, with a damage resistance effect of 20,
 * durability 100 and a recipe of ten metal fragments.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Metal helmet: 20 percent off every hit.
    /// </summary>
    public class MetalHelmet : ItemBase
    {
        public MetalHelmet()
        {
            Category = ItemCategory.Сlothing;
            Name = "MetalHelmet";
            LocalizedName = "item-metalhelmet";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Metal_Helmet";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Hat;
            // The highest value among the hats here; the cap has 5 and the leather cap 10.
            ItemEffect = new ItemEffectDamageResistance(20);
            Durability = 100;
            // Follows Durability, so a new helmet starts at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 10;
        }
    }
}
