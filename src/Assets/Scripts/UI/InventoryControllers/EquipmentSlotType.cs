namespace Assets.Scripts.UI.InventoryControllers
{
    /// <summary>
    /// The four clothing slots of the equipment panel.
    /// </summary>
    public enum EquipmentSlotType
    {
        Hat,
        Vest,
        Pants,
        Boots
    }
}
