/*
 * Defines the oil lamp as a common, placeable item whose recipe takes three metal fragments and
 * two glass fragments.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Common
{
    /// <summary>
    /// Lamp that burns animal fat for light.
    /// </summary>
    public class OilLamp : ItemBase
    {
        public OilLamp()
        {
            Category = ItemCategory.Common;
            Name = "Oil Lamp";
            LocalizedName = "item-oil_lamp";
            LocalizedType = "item_type-other";
            Description = "item-oil_lamp_descr";
            IconSprite = "Item_Oil_Lamp";
            CraftTime = 30;
            // The lamp's placed form and its template both come from the OilLamp prefab folder.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/OilLamp/OilLamp";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/OilLamp/OilLampTemplate";
            // Ingredient counts are the dictionary values, each keyed by a new instance of its
            // ingredient item.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new MetalFragment()] = 3;
            Recipe[new GlassFragment()] = 2;
        }
    }
}
