/*
 * Sets up a stackable wall piece made from 12 bricks, craft time 30, with prefab and template
 * paths and ConstructionType Wall. It leaves AdditionalItemPrefab null, unlike the brick door and
 * window walls, which are also of type Wall.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class BrickWall : ConstructionItem
    {
        public BrickWall()
        {
            Name = "BrickWall";
            LocalizedName = "item-brick_wall";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "brick_wall_icon";
            CraftTime = 30;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/BrickItems/BrickWall";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/BrickItems/BrickWall_Template";
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Brick()] = 12;
        }
    }
}
