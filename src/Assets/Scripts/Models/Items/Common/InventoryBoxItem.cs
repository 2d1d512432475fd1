/*
 * Sets up a box item that is placed on the ground. The constructor fills in fixed catalogue data:
 * name and localization keys, an icon, and a placement prefab with its template. The recipe is 30
 * wood, crafted in 25 time units.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Common
{
    public class InventoryBoxItem : ItemBase
    {
        public InventoryBoxItem()
        {
            Category = ItemCategory.Common;
            Name = "Inventory Box";
            LocalizedName = "item-inventory_box";
            LocalizedType = "item_type-other";
            Description = "item-inventory_box_descr";
            IconSprite = "Item_Inventory_Box";
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/InventoryBox";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/InventoryBoxTemplate";
            CraftTime = 25;
            // Each instance gets a new dictionary, so changing one item's recipe leaves other
            // instances alone.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 30;
        }
    }
}
