// Stand-in for the Soomla store: the store assets and their market prices, with billing that answers unpaid: a market purchase is cancelled unless a test's own call marked it paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public class MarketItem
    {
        public string ProductId;
        public double Price;
        public string MarketPriceAndCurrency;
    }

    public abstract class PurchaseType
    {
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public MarketItem MarketItem;

        public PurchaseWithMarket(string productId, double price)
        {
            MarketItem = new MarketItem { ProductId = productId, Price = price };
        }
    }

    public abstract class PurchasableVirtualItem
    {
        public string Name;
        public string ItemId;
        public PurchaseType PurchaseType;

        /// <summary>
        /// The description argument is dropped; Soomla's virtual items keep it as their
        /// description.
        /// </summary>
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
        {
            Name = name;
            ItemId = itemId;
            PurchaseType = purchaseType;
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class SingleUseVG : VirtualGood
    {
        public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class VirtualCurrency
    {
    }

    public class VirtualCurrencyPack
    {
    }

    public class VirtualCategory
    {
    }

    public static class StoreInfo
    {
        internal static readonly List<PurchasableVirtualItem> Items = new List<PurchasableVirtualItem>();

        public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
        {
            return Items.FirstOrDefault(i => i.PurchaseType is PurchaseWithMarket m && m.MarketItem.ProductId == productId);
        }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
    }

    public static class SoomlaStore
    {
        private static readonly HashSet<string> _paidByTest = new HashSet<string>();

        public static void Initialize(IStoreAssets storeAssets)
        {
            // Only goods are registered; currencies, packs and categories are never read, though
            // Soomla's StoreInfo keeps them too.
            StoreInfo.Items.Clear();
            StoreInfo.Items.AddRange(storeAssets.GetGoods());
        }

        /// <summary>
        /// Empty here; Soomla starts its in-app billing service in the background on this call.
        /// </summary>
        public static void StartIabServiceInBg()
        {
        }

        public static void StopIabServiceInBg()
        {
        }

        public static void BuyMarketItem(string productId, string payload)
        {
            PurchasableVirtualItem item = StoreInfo.GetPurchasableItemWithProductId(productId);
            if (item != null && _paidByTest.Remove(productId))
            {
                StoreEvents.OnMarketPurchase(item, payload, new Dictionary<string, string>());
            }
            else
            {
                StoreEvents.OnMarketPurchaseCancelled(item);
            }
        }

        // For tests only: the next market purchase of this product is paid.
        public static void MarkPaidByTest(string productId)
        {
            _paidByTest.Add(productId);
        }
    }
}
