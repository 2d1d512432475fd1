namespace Assets.Scripts.Models.Factories
{
    /// <summary>
    /// Makes a stack of a new item from its Name; a durability of -1 leaves the item's own.
    /// </summary>
    public class ItemHolderFactory
    {
        public ItemHolder GetItem(string name, int amount = 1, int currentDurability = -1)
        {
            var item = FactoryManager.ItemBaseFactory.GetItem(name);
            if (item == null)
            {
                return null;
            }
            if (currentDurability != -1)
            {
                item.CurrentDurability = currentDurability;
            }
            return new ItemHolder(item, amount);
        }
    }
}
