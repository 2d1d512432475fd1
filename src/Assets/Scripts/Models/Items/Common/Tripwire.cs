/*
 * Defines the tripwire as a common, craftable item with a craft time of 20 and no placement prefab
 * set here.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Common
{
    /// <summary>
    /// Trap wire with a grenade charge.
    /// </summary>
    public class Tripwire : ItemBase
    {
        public Tripwire()
        {
            Category = ItemCategory.Common;
            Name = "Tripwire";
            LocalizedName = "item-tripwire";
            LocalizedType = "item_type-other";
            Description = "item-tripwire_descr";
            IconSprite = "Item_Tripwire";
            CraftTime = 20;
            // All three ingredients are needed together: two rope, five gunpowder and two metal
            // fragments, the only three-part recipe among these items.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Rope()] = 2;
            Recipe[new GunPowder()] = 5;
            Recipe[new MetalFragment()] = 2;
        }
    }
}
