/*
 * Sets up an item placed on the ground, with a prefab and a placement template. Its recipe mixes
 * 10 stone, 15 wood and 6 rope. Crafting takes 60 time units, the same as the raft.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Common
{
    public class Well : ItemBase
    {
        public Well()
        {
            Category = ItemCategory.Common;
            Name = "Well";
            LocalizedName = "well";
            LocalizedType = "item_type-other";
            Description = "well_descr";
            IconSprite = "well";
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Well/Well";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Well/WellTemplate";
            CraftTime = 60;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new StoneResource()] = 10;
            Recipe[new WoodResource()] = 15;
            Recipe[new Rope()] = 6;
        }
    }
}
