/*
 * Shows one in-app product in a shop row. Init stores its id, sets the name, fills the price from
 * the Soomla store catalogue and wires the buy button to start a market purchase of that id.
 */
using Soomla.Store;
using UnityEngine;

public class ShopIAPSlotController : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel PriceLabel;
    public GameObject BuyButton;

    private string _itemId;

    public void Init(string itemId, string name)
    {
        _itemId = itemId;
        
        NameLabel.text = name;
        GetPrice();

        UIEventListener.Get(BuyButton).onClick += BuyClicked;
    }

    private void GetPrice()
    {
        PurchasableVirtualItem item = StoreInfo.GetPurchasableItemWithProductId(_itemId);
        // The cast throws unless the item is bought through the market.
        MarketItem mI = ((PurchaseWithMarket)item.PurchaseType).MarketItem;

        // Without a localized price string, the raw price is shown instead, so 2.5 shows as "2.5
        // $".
        if (string.IsNullOrEmpty(mI.MarketPriceAndCurrency))
        {
            PriceLabel.text = mI.Price.ToString("0.0#") + " $";
        }
        else
        {
            PriceLabel.text = mI.MarketPriceAndCurrency;
        }
    }

    public void BuyClicked(GameObject go)
    {
        SoomlaStore.BuyMarketItem(_itemId, "completed");
    }
}
