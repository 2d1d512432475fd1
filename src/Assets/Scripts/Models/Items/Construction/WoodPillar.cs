/*
 * Sets up a stackable piece of type Pillar, made from 3 wood planks in 20 time units. It is the
 * only Pillar-type item here. It is also the cheapest wood piece: the others take between 4 and 8
 * planks.
 */
using Assets.Scripts.Models.Items.Resource;
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.Construction
{
    public class WoodPillar : ConstructionItem
    {
        public WoodPillar()
        {
            Name = "Wood Pillar";
            LocalizedName = "item-wooden_pillar";
            LocalizedType = "item_type-construction";
            Description = "item_type-construction_descr";
            IconSprite = "Wood_Pillar";
            CraftTime = 20;
            IsStackable = true;
            ConstructionType = ConstructionObjectType.Pillar;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodPlankItem()] = 3;
        }
    }
}
