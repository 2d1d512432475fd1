/*
 * Describes the cloth cap in ClothingCategory Hat, with a damage resistance effect of 5,
 * durability 100 and a recipe of three cloth.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Cloth cap: 5 percent off every hit.
    /// </summary>
    public class Cap : ItemBase
    {
        public Cap()
        {
            Category = ItemCategory.Сlothing;
            Name = "Cap";
            LocalizedName = "item-cap";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Cap";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Hat;
            // The lowest value among the hats here; the leather cap gives 10 and the metal helmet
            // 20.
            ItemEffect = new ItemEffectDamageResistance(5);
            Durability = 100;
            // Follows Durability, so a new cap starts at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Cloth()] = 3;
        }
    }
}
