/*
 * Defines the bed as a common interior item that can be crafted from ten wood planks and five
 * cloth or bought for a ShopPrice of 200.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Bed to sleep in.
    /// </summary>
    public class Bed : ItemBase
    {
        public Bed()
        {
            Category = ItemCategory.Common;
            Name = "Bed";
            LocalizedName = "item-bed";
            LocalizedType = "item_type-other";
            Description = "item-bed_descr";
            IconSprite = "Item_Bed";
            CraftTime = 60;
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Bed/Bed";
            // Unlike the other furniture here, the bed has its own Bed prefab folder rather than
            // the shared Furniture prefab.
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Bed/BedTemplate";
            ShopPrice = 200;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 10;
            Recipe[new Cloth()] = 5;
        }
    }
}
