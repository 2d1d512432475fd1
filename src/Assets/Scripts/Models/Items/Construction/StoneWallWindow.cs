/*
 * Sets up a stackable stone wall with a window prefab in AdditionalItemPrefab, made from 16 glass
 * fragments and 6 cobblestones in 25 time units. The glass count and window prefab match the brick
 * window wall, which uses 10 bricks where this uses cobblestones.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class StoneWallWindow : ConstructionItem
    {
        public StoneWallWindow()
        {
            Name = "StoneWallWindow";
            LocalizedName = "item-stone_wall_window";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Stone_wall_window_icon";
            CraftTime = 25;
            IsStackable = true;
            ConstructionPrefab = "Prefabs/HouseCraft/StoneItems/StoneWallWindow";
            ConstructionPrefabTemplate = "Prefabs/HouseCraft/StoneItems/StoneWallWindow_Template";
            AdditionalItemPrefab = "Prefabs/HouseCraft/Windows/Window_Basic_2";
            // Kept as type Wall, so the window is carried by AdditionalItemPrefab and not by the
            // type.
            ConstructionType = ConstructionObjectType.Wall;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new GlassFragment()] = 16;
            Recipe[new CobblestoneItem()] = 6;

        }
    }
}
