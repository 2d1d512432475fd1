/*
 * Defines the Colt as a weapon dealing 50 damage from a seven-round magazine, crafted from twenty
 * metal fragments and two wood planks.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Pistol with a 7-round magazine of ColtAmmo.
    /// </summary>
    public class Colt : ItemBase
    {
        public Colt()
        {
            Category = ItemCategory.Weapons;
            Name = "Colt";
            LocalizedName = "item-colt";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_colt";
            InHandPrefab = "Prefabs/Items/InHand/Colt";
            CraftTime = 60;
            DamagePoints = 50f;
            MaxMagazine = 7;
            // An AttackTime of 0.4 is the shortest set here; the carbine uses 1.
            AttackTime = 0.4f;
            ShootSound = "colt_shoot";
            ReloadSound = "colt_reload";
            DrySound = "colt_dry";
            Durability = 300;
            // CurrentDurability copies Durability after it is set, so a new Colt starts at its
            // full 300.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 20;
            Recipe[new WoodPlankItem()] = 2;
        }
    }
}
