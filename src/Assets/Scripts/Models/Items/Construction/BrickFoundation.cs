/*
 * Sets up a stackable foundation piece made from 16 bricks and 3 wood planks, crafted in 35 time
 * units. It has a construction prefab and a template path.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models.Items.Construction
{
    public class BrickFoundation : ConstructionItem
    {
        public BrickFoundation()
        {
            Name = "BrickFoundation";
            LocalizedName = "item-brick_foundation";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "brick_foundation_icon";
            ConstructionPrefab = "Prefabs/HouseCraft/BrickItems/BrickFoundation";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/BrickItems/BrickFoundationTemplate";
            CraftTime = 35;
            IsStackable = true;
            ConstructionType = ConstructionObjectType.Foundation;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Brick()] = 16;
            Recipe[new WoodPlankItem()] = 3;
            // ConstructionItem's field initializer creates PositionsInBuildSquare empty, so Add
            // works here. This adds one offset, (2, 0, 2). The brick, stone and wood foundations
            // all add this same offset.
            PositionsInBuildSquare.Add(new Vector3(2, 0, 2));
        }
    }
}
