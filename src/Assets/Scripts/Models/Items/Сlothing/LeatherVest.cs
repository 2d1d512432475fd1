/*
 * Describes the leather vest in ClothingCategory Vest, with a damage resistance effect of 15,
 * durability 100 and a recipe of six leather.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Leather vest: 15 percent off every hit.
    /// </summary>
    public class LeatherVest : ItemBase
    {
        public LeatherVest()
        {
            Category = ItemCategory.Сlothing;
            Name = "LeatherVest";
            LocalizedName = "item-leathervest";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Leather_Vest";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Vest;
            // Between the cloth vest's 10 and the metal armor's 30 in the same category.
            ItemEffect = new ItemEffectDamageResistance(15);
            Durability = 100;
            // Follows Durability, so a new vest starts at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Leather()] = 6;
        }
    }
}
