/*
 * Defines the bayonet as a weapon dealing 25 damage that is bought for 100 and, as a mining item,
 * gathers fiber at a resource factor of 1.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.CraftResources;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Starting knife; it cuts fiber and is sold in the shop.
    /// </summary>
    public class Bayonet : ItemBase
    {
        public Bayonet()
        {
            Category = ItemCategory.Weapons;
            Name = "Bayonet";
            LocalizedName = "item-bayonet";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "Item_Bayonet";
            InHandPrefab = "Prefabs/Items/InHand/Bayonet";
            CraftTime = 20;
            DamagePoints = 25f;
            ShopPrice = 100;
            Durability = 200;
            // Durability must be set first, so the bayonet starts at its full 200.
            CurrentDurability = Durability;
            MiningItem = true;
            // Fiber is the only resource type in the list.
            MiningTypes = new List<CraftResourceType> { CraftResourceType.Fiber };
            GetResourceFactor = 1f;
        }
    }
}
