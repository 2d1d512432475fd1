/*
 * Sets up a stackable stairs piece costing 10 bricks and 30 time units. Its ConstructionType of
 * Stairs sets it apart from the brick wall (Wall) and brick ceiling (Ceiling). Those pieces also
 * use a prefab and template pair, but with different types.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class BrickStairs : ConstructionItem
    {
        public BrickStairs()
        {
            Name = "BrickStairs";
            LocalizedName = "item-brick_stairs";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "brick_stairs_icon";
            CraftTime = 30;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/BrickItems/BrickStairs";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/BrickItems/BrickStairs_Template";
            ConstructionType = ConstructionObjectType.Stairs;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Brick()] = 10;
        }
    }
}
