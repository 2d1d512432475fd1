/*
 * Sets up a stackable foundation made from 8 cobblestones and 3 wood planks, crafted in 25 time
 * units. It takes the same 3 planks as the brick foundation.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models.Items.Construction
{
    public class StoneFoundation : ConstructionItem
    {
        public StoneFoundation()
        {
            Name = "Stone Foundation";
            LocalizedName = "item-stone_foundation";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Stone_foundation_icon";
            ConstructionPrefab = "Prefabs/HouseCraft/StoneItems/StoneFoundation";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/StoneItems/StoneFoundationTemplate";
            CraftTime = 25;
            IsStackable = true;
            ConstructionType = ConstructionObjectType.Foundation;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 3;
            Recipe[new CobblestoneItem()] = 8;
            // Adds the single build-square offset (2, 0, 2) to the list that ConstructionItem
            // creates for each instance. Because every instance has its own list, these Add calls
            // do not build up across items.
            PositionsInBuildSquare.Add(new Vector3(2, 0, 2));
        }
    }
}
