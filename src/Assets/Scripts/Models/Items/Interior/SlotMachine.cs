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
            ShopPrice = 1000;
        }
    }
}
