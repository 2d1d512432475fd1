/*
 * Sets up a stackable foundation made from 8 wood planks, crafted in 20 time units and priced 100,
 * with a construction prefab and template.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models.Items.Construction
{
    public class WoodFoundation : ConstructionItem
    {
        public WoodFoundation()
        {
            Name = "Wood Foundation";
            LocalizedName = "item-wooden_foundation";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Wood_Foundation";
            ConstructionPrefab = "Prefabs/HouseCraft/wooden_foundation_01";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/wooden_foundation_01_Template";
            CraftTime = 20;
            ShopPrice = 100;
            IsStackable = true;
            ConstructionType = ConstructionObjectType.Foundation;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 8;
            // This is the same single offset, (2, 0, 2), as the brick and stone foundations. The
            // list belongs to each instance, so every new WoodFoundation holds exactly one entry
            // after construction.
            PositionsInBuildSquare.Add(new Vector3(2, 0, 2));
        }
    }
}
