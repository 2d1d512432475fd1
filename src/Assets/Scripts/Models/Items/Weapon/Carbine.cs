/*
 * Defines the carbine as a weapon dealing 80 damage from a five-round magazine, with shoot, reload
 * and dry sound keys and a durability of 300.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Rifle with a 5-round magazine of CarbineAmmo.
    /// </summary>
    public class Carbine : ItemBase
    {
        public Carbine()
        {
            Category = ItemCategory.Weapons;
            Name = "Carbine";
            LocalizedName = "item-carbine";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_carbine";
            InHandPrefab = "Prefabs/Items/InHand/Carbine";
            CraftTime = 60;
            DamagePoints = 80f;
            MaxMagazine = 5;
            // An AttackTime of 1 is two and a half times the Colt's 0.4, set against 80 damage to
            // the Colt's 50.
            AttackTime = 1f;
            ShootSound = "carbine_shoot";
            ReloadSound = "carbine_reload";
            DrySound = "colt_dry";
            Durability = 300;
            // Durability is assigned first so a new carbine starts at its full 300.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 30;
            Recipe[new WoodPlankItem()] = 5;
        }
    }
}
