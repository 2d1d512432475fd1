/*
 * Defines the bow as a weapon dealing 40 damage with a durability of 100, crafted from five wood
 * and two rope.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Shoots one arrow a draw.
    /// </summary>
    public class Bow : ItemBase
    {
        public Bow()
        {
            Category = ItemCategory.Weapons;
            Name = "Bow";
            LocalizedName = "item-bow";
            LocalizedType = "item_type-weapon";
            Description = "item_type-weapon_descr";
            IconSprite = "Item_Bow";
            InHandPrefab = "Prefabs/Items/InHand/Bow";
            CraftTime = 20;
            DamagePoints = 40f;
            Durability = 100;
            // CurrentDurability copies Durability only after it is set, so a new bow starts at its
            // full 100; swapping the two lines would copy whatever Durability held before.
            CurrentDurability = Durability;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 5;
            Recipe[new Rope()] = 2;
        }
    }
}
