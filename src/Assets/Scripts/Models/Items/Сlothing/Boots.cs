/*
 * Describes cloth boots in ClothingCategory Boots, with a damage resistance effect of 5,
 * durability 100 and a recipe of three cloth.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Cloth boots: 5 percent off every hit.
    /// </summary>
    public class Boots : ItemBase
    {
        public Boots()
        {
            Category = ItemCategory.Сlothing;
            Name = "Boots";
            LocalizedName = "item-boots";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Boots";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Boots;
            // 5 equals the cloth cap's value; leather boots raise it to 10.
            ItemEffect = new ItemEffectDamageResistance(5);
            Durability = 100;
            // Follows Durability, so new boots start at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Cloth()] = 3;
        }
    }
}
