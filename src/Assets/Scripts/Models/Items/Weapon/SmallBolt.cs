/*
 * Describes small bolts as a stackable ammo item with a craft time of 5 and a recipe of one wood
 * and one metal fragment.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Ammunition of the small crossbow.
    /// </summary>
    public class SmallBolt : EquipmentItem
    {
        public SmallBolt()
        {
            Category = ItemCategory.Ammo;
            Name = "SmallBolt";
            LocalizedName = "ammo_smallbolt";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_small_bolt";
            CraftTime = 5;
            // Stackable like the other ammo items; it sets no damage or durability of its own.
            IsStackable = true;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 1;
            Recipe[new MetalFragment()] = 1;
        }
    }
}
