/*
 * Defines carbine ammo as a stackable ammo item, an EquipmentItem crafted from two metal fragments
 * and two gunpowder.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Ammunition of the carbine.
    /// </summary>
    public class CarabineAmmo : EquipmentItem
    {
        public CarabineAmmo()
        {
            Category = ItemCategory.Ammo;
            Name = "CarbineAmmo";
            LocalizedName = "ammo_carbineammo";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_carbine_ammo";
            // A CraftTime of 5 matches the arrow's.
            CraftTime = 5;
            IsStackable = true;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 2;
            Recipe[new GunPowder()] = 2;
        }
    }
}
