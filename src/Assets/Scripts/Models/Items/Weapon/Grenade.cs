using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Thrown from the hand; it is not equipment, so choosing it puts it in the hand.
    /// </summary>
    public class Grenade : ItemBase
    {
        public Grenade()
        {
            Category = ItemCategory.Weapons;
            Name = "Grenade";
            LocalizedName = "item-grenade";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "icon_grenade";
            InHandPrefab = "Prefabs/Items/InHand/Grenade";
            CraftTime = 20;
            IsStackable = true;
            DamagePoints = 100f;
            AttackTime = 1f;
            ShootSound = "start_grenade";
            ShopPrice = 50;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 5;
            Recipe[new GunPowder()] = 5;
        }
    }
}
