/*
 * Sets up a Construction-category item that is placed on the ground like the common items. It is
 * not a ConstructionItem, so it has no ConstructionType or build-square offsets. It costs 5 wood
 * planks and 20 time units.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class Bench : ItemBase
    {
        public Bench()
        {
            // The category is set here because this class does not inherit the ConstructionItem
            // constructor that would set it.
            Category = ItemCategory.Construction;
            Name = "Bench";
            LocalizedName = "item-bench";
            LocalizedType = "item_type-construction";
            Description = "item-bench_descr";
            IconSprite = "bench_icon";
            GroundPlacementPrefab = "Prefabs/HouseCraft/Other/Bench/Bench";
            GroundPlacementTemplatePrefab = "Prefabs/HouseCraft/Other/Bench/BenchTemplate";
            CraftTime = 20;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 5;
        }
    }
}
