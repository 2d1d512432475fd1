/*
 * Describes the stone hatchet, the middle wood-mining tool: craft time 15, damage 20, durability
 * 200, and a recipe of five stone, three wood and one rope.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Fells trees at the full yield.
    /// </summary>
    public class StoneHatchet : ItemBase
    {
        public StoneHatchet()
        {
            Category = ItemCategory.Tool;
            Name = "Stone Hatchet";
            LocalizedName = "item-stone_hatchet";
            LocalizedType = "item_type-tool";
            Description = "item_type-tool_descr";
            IconSprite = "Item_Stone_Hatchet";
            InHandPrefab = "Prefabs/Items/InHand/StoneHatchet";
            CraftTime = 15;
            DamagePoints = 20f;
            Durability = 200;
            // Follows Durability, so a new hatchet starts at 200 of 200.
            CurrentDurability = Durability;
            MiningItem = true;
            MiningTypes = new List<CraftResourceType> { CraftResourceType.Wood };
            // A factor of 1 sits between the small stone hatchet's 0.5 and the metal hatchet's
            // 1.5.
            GetResourceFactor = 1f;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new StoneResource()] = 5;
            Recipe[new WoodResource()] = 3;
            Recipe[new Rope()] = 1;
        }
    }
}
