/*
 * Sets up a stackable wall piece with a window prefab in AdditionalItemPrefab, crafted from 10
 * bricks and 16 glass fragments in 30 time units. The stone window wall uses the same window
 * prefab and the same glass count.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class BrickWallWindow : ConstructionItem
    {
        public BrickWallWindow()
        {
            Name = "BrickWallWindow";
            LocalizedName = "item-brick_wall_window";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "brick_wall_window_icon";
            CraftTime = 30;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/BrickItems/BrickWallWindow";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/BrickItems/BrickWallWindow_Template";
            AdditionalItemPrefab = "Prefabs/HouseCraft/Windows/Window_Basic_2";
            // It stays of type Wall, like the plain brick wall. The window is carried only by
            // AdditionalItemPrefab.
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new Brick()] = 10;
            Recipe[new GlassFragment()] = 16;
        }
    }
}
