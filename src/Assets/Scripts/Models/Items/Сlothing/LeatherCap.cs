/*
 * Describes the leather cap in ClothingCategory Hat, with a damage resistance effect of 10,
 * durability 100 and a recipe of three leather.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Leather cap: 10 percent off every hit.
    /// </summary>
    public class LeatherCap : ItemBase
    {
        public LeatherCap()
        {
            Category = ItemCategory.Сlothing;
            Name = "LeatherCap";
            LocalizedName = "item-leathercap";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Leather_Cap";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Hat;
            // Twice the cloth cap's 5 and half the metal helmet's 20, the two other hats here.
            ItemEffect = new ItemEffectDamageResistance(10);
            Durability = 100;
            // Follows Durability, so a new cap starts at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Leather()] = 3;
        }
    }
}
