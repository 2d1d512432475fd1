/*
 * Describes the metal hatchet as a tool that mines wood, with damage 30, durability 400 and a
 * recipe of three wood and five metal fragments.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Fells trees at one and a half times the yield.
    /// </summary>
    public class MetalHatchetItem : ItemBase
    {
        public MetalHatchetItem()
        {
            Category = ItemCategory.Tool;
            Name = "Metal Hatchet";
            LocalizedName = "item-metal_hatchet";
            LocalizedType = "item_type-tool";
            Description = "item_type-tool_descr";
            IconSprite = "Item_Metal_Hatchet";
            InHandPrefab = "Prefabs/Items/InHand/MetalHatchet";
            CraftTime = 20;
            DamagePoints = 30f;
            Durability = 400;
            // Follows Durability, so a new hatchet starts at 400 of 400.
            CurrentDurability = Durability;
            MiningItem = true;
            MiningTypes = new List<CraftResourceType> { CraftResourceType.Wood };
            // 1.5 is the highest factor among the wood hatchets here; the stone hatchet has 1 and
            // the small stone hatchet 0.5.
            GetResourceFactor = 1.5f;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 3;
            Recipe[new MetalFragment()] = 5;
        }
    }
}
