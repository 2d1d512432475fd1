/*
 * Describes titanium armor in ClothingCategory Vest, with a damage resistance effect of 40,
 * durability 100 and a recipe of ten titanium.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Titanium armor: 40 percent off every hit.
    /// </summary>
    public class TitaniumArmor : ItemBase
    {
        public TitaniumArmor()
        {
            Category = ItemCategory.Сlothing;
            Name = "TitaniumArmor";
            LocalizedName = "item-titaniumarmor";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Titanium_Armor";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Vest;
            // 40 is the highest resistance value of any clothing here.
            ItemEffect = new ItemEffectDamageResistance(40);
            Durability = 100;
            // Follows Durability; like every clothing piece here it starts at 100 of 100, so its
            // durability equals a cloth cap's.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Titanium()] = 10;
        }
    }
}
