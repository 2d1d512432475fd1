/*
 * Defines the bandage: a stackable common item with CraftTime 5, made from one Cloth.
 * ItemBaseFactory finds it under the Name Bandage.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Common
{
    /// <summary>
    /// Cloth strips that the med kits are made of.
    /// </summary>
    public class Bandage : ItemBase
    {
        public Bandage()
        {
            Category = ItemCategory.Common;
            Name = "Bandage";
            LocalizedName = "item-bandage";
            LocalizedType = "item_type-other";
            Description = "item-bandage_descr";
            IconSprite = "Item_Bandage";
            CraftTime = 5;
            IsStackable = true;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Cloth()] = 1;
        }
    }
}
