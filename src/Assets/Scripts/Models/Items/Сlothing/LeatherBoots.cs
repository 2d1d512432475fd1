/*
 * Describes leather boots in ClothingCategory Boots, with a damage resistance effect of 10,
 * durability 100 and a recipe of three leather.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Leather boots: 10 percent off every hit.
    /// </summary>
    public class LeatherBoots : ItemBase
    {
        public LeatherBoots()
        {
            Category = ItemCategory.Сlothing;
            Name = "LeatherBoots";
            LocalizedName = "item-leatherboots";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Leather_Boots";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Boots;
            // Twice the cloth boots' 5 for the same amount of material: three leather against
            // three cloth.
            ItemEffect = new ItemEffectDamageResistance(10);
            Durability = 100;
            // Follows Durability, so new boots start at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Leather()] = 3;
        }
    }
}
