/*
 * Sets up an item placed on the ground, with a prefab and a placement template. It is crafted in
 * 50 time units from 30 wood planks and 100 metal fragments. Nothing here sets a ShopPrice or
 * marks it stackable.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Common
{
    public class Pigsty : ItemBase
    {
        public Pigsty()
        {
            Category = ItemCategory.Common;
            Name = "Pigsty";
            LocalizedName = "item-pigsty";
            LocalizedType = "item_type-other";
            Description = "item-pigsty_descr";
            IconSprite = "pigsty_icon";
            GroundPlacementPrefab = "Prefabs/HouseCraft/Farm/Pigsty/Pigsty";
            GroundPlacementTemplatePrefab = "Prefabs/HouseCraft/Farm/Pigsty/PigstyTemplate";
            CraftTime = 50;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 30;
            Recipe[new MetalFragment()] = 100;
        }
    }
}
