/*
 * Defines the traditional rug as a common, placeable rug crafted from six cloth and two rope or
 * bought for a ShopPrice of 80.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior.Rugs
{
    /// <summary>
    /// Rug learned from its recipe.
    /// </summary>
    public class TraditionalRug : ItemBase
    {
        public TraditionalRug()
        {
            Category = ItemCategory.Common;
            Name = "Traditional Rug";
            LocalizedName = "item-traditionalrug";
            LocalizedType = "item_type-other";
            Description = "item-rug_descr";
            IconSprite = "Item_TraditionalRug";
            // Placement uses the Rug prefab and template shared by all rugs.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Rug/Rug";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Rug/RugTemplate";
            CraftTime = 30;
            // Craft time 30 and price 80 are the values every cloth rug uses.
            ShopPrice = 80;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Cloth()] = 6;
            Recipe[new Rope()] = 2;
        }
    }
}
