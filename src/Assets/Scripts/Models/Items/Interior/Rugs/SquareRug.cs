/*
 * Defines the square rug as a common, placeable rug crafted from six cloth and two rope or bought
 * for a ShopPrice of 80.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Interior.Rugs
{
    /// <summary>
    /// Rug learned from its recipe.
    /// </summary>
    public class SquareRug : ItemBase
    {
        public SquareRug()
        {
            Category = ItemCategory.Common;
            Name = "Square Rug";
            LocalizedName = "item-squarerug";
            LocalizedType = "item_type-other";
            // The description key is the shared rug key, so text shown for it is the same as for
            // every rug.
            Description = "item-rug_descr";
            IconSprite = "Item_SquareRug";
            // Placement uses the shared Rug prefab and template.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Rug/Rug";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Rug/RugTemplate";
            CraftTime = 30;
            ShopPrice = 80;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Cloth()] = 6;
            Recipe[new Rope()] = 2;
        }
    }
}
