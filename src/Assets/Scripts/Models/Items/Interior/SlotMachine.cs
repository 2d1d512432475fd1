/*
 * Defines the slot machine as a common interior item that sets no recipe, only a ShopPrice of
 * 1000, the highest among these items.
 */
namespace Assets.Scripts.Models.Items.Interior
{
    /// <summary>
    /// Slot machine, sold in the shop.
    /// </summary>
    public class SlotMachine : ItemBase
    {
        public SlotMachine()
        {
            Category = ItemCategory.Common;
            Name = "SlotMachine";
            LocalizedName = "item-slotmachine";
            LocalizedType = "item_type-other";
            Description = "item-slotmachine_descr";
            IconSprite = "Item_Slot_Machine";
            // It places through its own SlotMachine prefab and template rather than the shared
            // Furniture ones.
            GroundPlacementPrefab = "Prefabs/Items/PlacedItems/SlotMachine/SlotMachine";
            GroundPlacementTemplatePrefab = "Prefabs/Items/PlacedItems/SlotMachine/SlotMachineTemplate";
            ShopPrice = 1000;
        }
    }
}
