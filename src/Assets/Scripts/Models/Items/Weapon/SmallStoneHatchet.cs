/*
 * Describes the small stone hatchet, the cheapest wood-mining tool here: craft time 10, damage 15,
 * durability 100, and a recipe of three stone and two wood with no rope.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// The first tool: fells trees at half the yield.
    /// </summary>
    public class SmallStoneHatchet : ItemBase
    {
        public SmallStoneHatchet()
        {
            Category = ItemCategory.Tool;
            Name = "Small Stone Hatchet";
            LocalizedName = "item-small_stone_hatchet";
            LocalizedType = "item_type-tool";
            Description = "item_type-tool_descr";
            IconSprite = "Item_Small_Stone_Hatchet";
            InHandPrefab = "Prefabs/Items/InHand/SmallStoneHatchet";
            CraftTime = 10;
            DamagePoints = 15f;
            Durability = 100;
            // Follows Durability, so a new hatchet starts at 100 of 100.
            CurrentDurability = Durability;
            MiningItem = true;
            MiningTypes = new List<CraftResourceType> { CraftResourceType.Wood };
            // 0.5 is half the stone hatchet's factor of 1 and a third of the metal hatchet's 1.5.
            GetResourceFactor = 0.5f;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new StoneResource()] = 3;
            Recipe[new WoodResource()] = 2;
        }
    }
}
