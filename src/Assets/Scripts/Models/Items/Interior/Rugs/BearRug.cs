/*
 * Defines the bear rug as a common, placeable rug crafted from ten leather or bought for a
 * ShopPrice of 100.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior.Rugs
{
    /// <summary>
    /// Rug of bear skin.
    /// </summary>
    public class BearRug : ItemBase
    {
        public BearRug()
        {
            Category = ItemCategory.Common;
            Name = "Bear Rug";
            LocalizedName = "item-bearrug";
            LocalizedType = "item_type-other";
            Description = "item-rug_descr";
            IconSprite = "Item_BearRug";
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Rug/Rug";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Rug/RugTemplate";
            CraftTime = 30;
            ShopPrice = 100;
            Recipe = new Dictionary<ItemBase, int>();
            // Leather makes this the one rug that does not use the six-cloth, two-rope recipe, and
            // it costs 100 rather than 80.
            Recipe[new Leather()] = 10;
        }
    }
}
