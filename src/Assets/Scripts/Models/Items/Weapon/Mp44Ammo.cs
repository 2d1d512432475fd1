/*
 * Describes Mp44 ammunition as a stackable ammo item with a craft time of 5 and a recipe of one
 * metal fragment and one gunpowder.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Ammunition of the Mp44.
    /// </summary>
    public class Mp44Ammo : EquipmentItem
    {
        public Mp44Ammo()
        {
            Category = ItemCategory.Ammo;
            Name = "Mp44Ammo";
            LocalizedName = "ammo_mp44ammo";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_mp44_ammo";
            CraftTime = 5;
            IsStackable = true;
            // Same recipe and craft time as StenAmmo, so the two differ only in their keys and
            // icons.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 1;
            Recipe[new GunPowder()] = 1;
        }
    }
}
