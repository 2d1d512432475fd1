/*
 * Sets up a Construction-category item that is placed on the ground through GroundPlacementPrefab
 * instead of being a ConstructionItem. For that reason it sets Category itself. The recipe is 50
 * wood with a craft time of 30 time units.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class Shelter : ItemBase
    {
        public Shelter()
        {
            Category = ItemCategory.Construction;
            Name = "Shelter";
            LocalizedName = "item-shelter";
            LocalizedType = "item_type-construction";
            Description = "item-shelter_descr";
            IconSprite = "shelter_icon";
            GroundPlacementPrefab = "Prefabs/HouseCraft/Other/Shelter";
            GroundPlacementTemplatePrefab = "Prefabs/HouseCraft/Other/ShelterTemplate";
            CraftTime = 30;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 50;
        }
    }
}
