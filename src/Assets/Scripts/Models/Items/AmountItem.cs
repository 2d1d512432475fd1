namespace Assets.Scripts.Models.Items
{
    /// <summary>
    /// An amount of one item, named as the factory knows it.
    /// </summary>
    public class AmountItem
    {
        public ItemBase Item { get; private set; }
        public int Amount { get; private set; }

        public AmountItem(string itemName, int amount)
        {
            Item = FactoryManager.ItemBaseFactory.GetItem(itemName);
            Amount = amount;
        }
    }
}
