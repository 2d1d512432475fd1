/*
 * Describes the machete as a weapon that also mines. It has damage 35 and durability 250, gathers
 * fiber, and is crafted from five metal fragments and two wood.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Long blade that cuts fiber faster than the bayonet.
    /// </summary>
    public class Machete : ItemBase
    {
        public Machete()
        {
            Category = ItemCategory.Weapons;
            Name = "Machete";
            LocalizedName = "item-machete";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "Item_Machete";
            InHandPrefab = "Prefabs/Items/InHand/Machete";
            CraftTime = 20;
            DamagePoints = 35f;
            Durability = 250;
            // Set after Durability, so a new machete starts at 250 of 250.
            CurrentDurability = Durability;
            MiningItem = true;
            MiningTypes = new List<CraftResourceType> { CraftResourceType.Fiber };
            // Fiber is its only mining type, and its factor of 1.5 matches the metal hatchet's and
            // is three times the small stone hatchet's 0.5.
            GetResourceFactor = 1.5f;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 5;
            Recipe[new WoodResource()] = 2;
        }
    }
}
