/*
 * Sets up a stackable wall piece made from 50 glass fragments, craft time 30, price 40. Unlike the
 * brick, stone and wood window walls, it sets no AdditionalItemPrefab, so that field keeps its
 * null default. Its window is whatever the construction prefab itself holds.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Models.Items.Construction
{
    public class GlassWindowWall : ConstructionItem
    {
        public GlassWindowWall()
        {
            Name = "Glass Window Wall";
            LocalizedName = "item-glass_window_wall";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "GlassWindow_Wall";
            CraftTime = 30;
            ShopPrice = 40;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/GlassWindowWall";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/GlassWindowWall_Template";
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new GlassFragment()] = 50;
        }
    }
}
