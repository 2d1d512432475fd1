/*
 * Describes the pick as a tool that mines three rock types, with damage 20, durability 200 and a
 * recipe of three wood and five metal fragments.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Models.Items.Resource;

namespace Assets.Scripts.Models.Items.Weapon
{
    /// <summary>
    /// Breaks stone, sand and titanium rocks.
    /// </summary>
    public class Pick : ItemBase
    {
        public Pick()
        {
            Category = ItemCategory.Tool;
            Name = "Pick";
            LocalizedName = "item-pick";
            LocalizedType = "item_type-tool";
            Description = "item_type-tool_descr";
            IconSprite = "Item_Pick";
            InHandPrefab = "Prefabs/Items/InHand/Pick";
            CraftTime = 20;
            DamagePoints = 20f;
            Durability = 200;
            // Follows Durability, so a new pick starts at 200 of 200.
            CurrentDurability = Durability;
            MiningItem = true;
            // Stones, SandRock and TitaniumRock appear in no other item's MiningTypes here, so
            // this is the only item that lists them.
            MiningTypes = new List<CraftResourceType> { CraftResourceType.Stones, CraftResourceType.SandRock, CraftResourceType.TitaniumRock };
            // A factor of 1, the same as the stone hatchet's for wood.
            GetResourceFactor = 1f;
            Recipe = new Dictionary<ItemBase, int>();
            Recipe[new WoodResource()] = 3;
            Recipe[new MetalFragment()] = 5;
        }
    }
}
