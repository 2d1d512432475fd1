/*
 * Sets up an item placed on the ground, with a prefab and a placement template. It is crafted in
 * 60 time units from three ingredients: 200 wood, 10 cloth and 20 rope.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Common
{
    public class RaftItem : ItemBase
    {
        public RaftItem()
        {
            Category = ItemCategory.Common;
            Name = "Raft";
            LocalizedName = "item-raft";
            LocalizedType = "item_type-other";
            Description = "item-raft_description";
            IconSprite = "raft";
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/Raft/Raft";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/Raft/RaftTemplate";
            CraftTime = 60;
            // Each ingredient key is a new item instance created here, paired with the amount it
            // needs.
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 200;
            Recipe[new Cloth()] = 10;
            Recipe[new Rope()] = 20;
        }
    }
}
