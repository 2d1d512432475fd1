/*
 * Defines the wooden fence as a common, craftable item whose constructor fills in its display
 * keys, icon, craft time of 20 and a recipe of four wood planks.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Common
{
    /// <summary>
    /// Wooden fence.
    /// </summary>
    public class Fence : ItemBase
    {
        public Fence()
        {
            Category = ItemCategory.Common;
            Name = "Fence";
            LocalizedName = "item-fence";
            LocalizedType = "item_type-other";
            Description = "item-fence_descr";
            IconSprite = "Item_Fence";
            CraftTime = 20;
            // Each instance gets a new dictionary, so this recipe is never shared with another
            // item's.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 4;
        }
    }
}
