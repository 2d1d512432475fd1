/*
 * Describes metal armor in ClothingCategory Vest, with a damage resistance effect of 30,
 * durability 100 and a recipe of twenty metal fragments.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Сlothing
{
    /// <summary>
    /// Metal armor: 30 percent off every hit.
    /// </summary>
    public class MetalArmor : ItemBase
    {
        public MetalArmor()
        {
            Category = ItemCategory.Сlothing;
            Name = "MetalArmor";
            LocalizedName = "item-metalarmor";
            LocalizedType = "item_type-clothing";
            Description = "item_type-clothing_descr";
            IconSprite = "Item_Metal_Armor";
            CraftTime = 30;
            ClothingCategory = ClothingCategory.Vest;
            // Of the four items in the Vest category, only the titanium armor's 40 is above this
            // 30.
            ItemEffect = new ItemEffectDamageResistance(30);
            Durability = 100;
            // Follows Durability, so new armor starts at 100 of 100.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 20;
        }
    }
}
