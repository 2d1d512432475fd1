/*
 * Stackable ammo equipment item with DamagePoints 80, AttackTime 1.4 and craft time 5. Its Recipe
 * pairs 2 MetalFragment with 1 GunPowder.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    public class Ammo45Acp : EquipmentItem
    {
        public Ammo45Acp()
        {
            Category = ItemCategory.Ammo;
            Name = "ColtAmmo";
            LocalizedName = "ammo_colt";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_acp45";
            InHandPrefab = "Prefabs/Items/BowArrow";
            CraftTime = 5;
            DamagePoints = 80f;
            AttackTime = 1.4f;
            IsStackable = true;

            // A new dictionary is built, so both indexer writes go into this item's own table. No
            // ShopPrice is set here, so the price stays at its inherited value.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 2;
            Recipe[new GunPowder()] = 1;
        }

    }
}
