/*
 * Defines the arrow as stackable ammo, an EquipmentItem rather than a plain ItemBase, crafted from
 * one wood and one stone or bought for a ShopPrice of 5.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Ammunition of the bow.
    /// </summary>
    public class Arrow : EquipmentItem
    {
        public Arrow()
        {
            Category = ItemCategory.Ammo;
            Name = "Arrow";
            LocalizedName = "ammo_arrow";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_arrow";
            // A CraftTime of 5 is the shortest set here and matches CarabineAmmo.
            CraftTime = 5;
            IsStackable = true;
            ShopPrice = 5;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 1;
            Recipe[new StoneResource()] = 1;
        }
    }
}
