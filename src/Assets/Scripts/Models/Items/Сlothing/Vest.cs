/*
 * Describes the cloth vest in ClothingCategory Vest, with a damage resistance effect of 10,
 * durability 100 and a recipe of six cloth.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Cloth vest: 10 percent off every hit.
    /// </summary>
    public class Vest : ItemBase
    {
        public Vest()
        {
            Category = ItemCategory.Сlothing;
            Name = "Vest";
            LocalizedName = "item-vest";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Vest";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Vest;
            // The lowest of the four items in the Vest category; the leather vest has 15, metal
            // armor 30 and titanium armor 40.
            ItemEffect = new ItemEffectDamageResistance(10);
            Durability = 100;
            // Follows Durability, so a new vest starts at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Cloth()] = 6;
        }
    }
}
