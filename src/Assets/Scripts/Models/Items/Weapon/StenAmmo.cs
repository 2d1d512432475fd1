/*
 * Describes Sten ammunition as a stackable ammo item with a craft time of 5 and a recipe of one
 * metal fragment and one gunpowder.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Ammunition of the Sten.
    /// </summary>
    public class StenAmmo : EquipmentItem
    {
        public StenAmmo()
        {
            Category = ItemCategory.Ammo;
            Name = "StenAmmo";
            LocalizedName = "ammo_stenammo";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_sten_ammo";
            CraftTime = 5;
            IsStackable = true;
            // The ingredients match Mp44Ammo's exactly; changing one recipe without the other
            // makes the two kinds of ammo cost differently.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 1;
            Recipe[new GunPowder()] = 1;
        }
    }
}
