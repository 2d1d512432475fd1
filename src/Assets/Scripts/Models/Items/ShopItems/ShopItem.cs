/*
 * Base shop bundle: derived constructors fill Items with item and count pairs, then call SetPrice
 * to total them into Price.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models.Items.ShopItems
{
    public class ShopItem
    {
        public string Name { get; protected set; }
        /// <summary>
        /// The setter is private, so an override of SetPrice cannot assign Price and must call the
        /// base method to set it.
        /// </summary>
        public int Price { get; private set; }
        public Dictionary<ItemBase, int> Items = new Dictionary<ItemBase, int>();
        public string IconSprite { get; protected set; }
        public string LocalizationName { get; protected set; }
        public string Description { get; protected set; }

        /// <summary>
        /// This adds to Price rather than assigning it, so it must run once, after every Add. An
        /// empty Items leaves Price at 0.
        /// </summary>
        protected virtual void SetPrice()
        {
            foreach (var item in Items)
            {
                Price += item.Key.ShopPrice * item.Value;
            }
        }

    }
}
