/*
 * Pairs an item with a quantity, keeping the quantity as the decimal string of the value plus the
 * shared RandomInt offset and subtracting the offset again on each read.
 */
using Assets.Scripts.Models.Items;

public class ItemHolder
{
    /// <summary>
    /// Shared by all holders; it has to stay the same between storing and reading an amount, since
    /// the getter subtracts the current value, e.g. 5 stored with offset 7 is kept as "12" and read
    /// back as 5.
    /// </summary>
    public static int RandomInt = 0;
    private string _amount;

    public ItemHolder(ItemBase item, int amount)
    {
        Amount = amount;
        Item = item;
    }

    public int Amount
    {
        get
        {
            // With nothing stored yet, the getter stores the offset, which reads back as zero, and
            // returns 0.
            if (string.IsNullOrEmpty(_amount))
            {
                _amount = RandomInt.ToString();
                return 0;
            }
            return int.Parse(_amount) - RandomInt;
        }
        protected set
        {
            _amount = (value + RandomInt).ToString();
        }

    }

    public ItemBase Item { get; protected set; }

    /// <summary>
    /// Goes through the offset-encoding property, e.g. an amount of 12 with modifier -3 stores 9.
    /// </summary>
    public void ChangeAmount(int modifier)
    {
        Amount += modifier;
    }
}
