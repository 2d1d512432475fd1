/*
 * Describes the Mp44 as a weapon with MaxMagazine 30, damage 35, durability 300 and sound keys for
 * firing, reloading and dry fire. It is crafted from forty metal fragments and five titanium.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Automatic rifle with a 30-round magazine of Mp44Ammo; it fires while the button is held.
    /// </summary>
    public class Mp44 : ItemBase
    {
        public Mp44()
        {
            Category = ItemCategory.Weapons;
            Name = "Mp44";
            LocalizedName = "item-mp44";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_mp44";
            InHandPrefab = "Prefabs/Items/InHand/Mp44";
            CraftTime = 60;
            DamagePoints = 35f;
            MaxMagazine = 30;
            // An AttackTime of 0.1 is below the Sten's 0.12; the Sten is the only other weapon
            // here with a magazine.
            AttackTime = 0.1f;
            ShootSound = "mp44_fire_one";
            ReloadSound = "carbine_reload";
            DrySound = "colt_dry";
            Durability = 300;
            // Set after Durability, so a new rifle starts at 300 of 300.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 40;
            Recipe[new Titanium()] = 5;
        }
    }
}
