namespace Assets.Scripts.Models.Items.Сlothing.Backpacks
{
    /// <summary>
    /// Each backpack size adds a row of 4 slots to the 12 of the small one.
    /// </summary>
    public enum BackpackType
    {
        Small,
        Medium,
        Big
    }

    /// <summary>
    /// A backpack is not kept in the inventory: crafting one sets the player's backpack size.
    /// </summary>
    public class BackpackBase : ItemBase
    {
        public BackpackType BackpackType { get; protected set; }
    }
}
