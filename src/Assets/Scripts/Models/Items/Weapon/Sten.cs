/*
 * Describes the Sten as a weapon with MaxMagazine 32, damage 30 and durability 300, crafted from
 * thirty-five metal fragments and three titanium.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Submachine gun with a 32-round magazine of StenAmmo; it fires while the button is held.
    /// </summary>
    public class Sten : ItemBase
    {
        public Sten()
        {
            Category = ItemCategory.Weapons;
            Name = "Sten";
            LocalizedName = "item-sten";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_sten";
            InHandPrefab = "Prefabs/Items/InHand/Sten";
            CraftTime = 60;
            DamagePoints = 30f;
            MaxMagazine = 32;
            // Against the Mp44, it has an AttackTime of 0.12 instead of 0.1, two more rounds in
            // the magazine and 5 less damage.
            AttackTime = 0.12f;
            // Shares all three sound keys with the Mp44.
            ShootSound = "mp44_fire_one";
            ReloadSound = "carbine_reload";
            DrySound = "colt_dry";
            Durability = 300;
            // Set after Durability, so a new Sten starts at 300 of 300.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 35;
            Recipe[new Titanium()] = 3;
        }
    }
}
