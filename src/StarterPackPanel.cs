/*
 * Purchase dialog for a starter pack. Init wires the buy and cancel buttons, fills the current and
 * old price labels from store data, and subscribes to market purchase events. A buy click starts a
 * market purchase. The panel hides when cancel is clicked or when a purchase of item
 * "starter_pack" arrives. The subscription is removed in OnDestroy.
 */
using Assets.Scripts.Models;
using Assets.Scripts.UI;
using Soomla.Store;

public class StarterPackPanel : UIView
{
    public UnityEngine.GameObject BuyButton;
    public UnityEngine.GameObject CancelButton;
    public UILabel PriceLabel;
    public UILabel OldPriceLabel;
    public UILabel ProffitLabel;

    public override void Init(Assets.Scripts.Controllers.GameManager gameManager)
    {
        base.Init(gameManager);

        Hideable = true;

        UIEventListener.Get(BuyButton).onClick += OnBuyButtonClick;
        UIEventListener.Get(CancelButton).onClick += OnCancelButtonClick;

        GetPrice(PriceLabel, OceanIsHomeAssets.BUY_STARTER_PACK_SUVG.ItemId);
        GetPrice(OldPriceLabel, OceanIsHomeAssets.BUY_STARTER_PACK_OLD_SUVG.ItemId);

        // The profit text is the localized "proffit" string joined to a fixed percentage, not a
        // value computed from the two prices.
        ProffitLabel.text = Localization.Get("proffit") + " 900%";

        StoreEvents.OnMarketPurchase += OnMarketPurchase;
    }

    private void OnMarketPurchase(PurchasableVirtualItem arg1, string arg2, System.Collections.Generic.Dictionary<string, string> arg3)
    {
        switch (arg1.ItemId)
        {
            case "starter_pack":
                Hide();
                break;
        }
    }

    private void OnBuyButtonClick(UnityEngine.GameObject go)
    {
        SoomlaStore.BuyMarketItem(OceanIsHomeAssets.BUY_STARTER_PACK_SUVG.ItemId, "completed");
    }

    private void OnCancelButtonClick(UnityEngine.GameObject go)
    {
        Hide();
    }

    void GetPrice(UILabel label, string itemId)
    {
        PurchasableVirtualItem item = StoreInfo.GetPurchasableItemWithProductId(itemId);
        // An id with no store item leaves the label's existing text unchanged.
        if (item == null) return;
        MarketItem m = ((PurchaseWithMarket)item.PurchaseType).MarketItem;
        // Without a market-supplied price string the raw price is formatted with "0.0#", so 4.99
        // shows as "4.99 $" and 5 as "5.0 $".
        if (string.IsNullOrEmpty(m.MarketPriceAndCurrency))
        {
            label.text = m.Price.ToString("0.0#") + " $";
        }
        else
        {
            label.text = m.MarketPriceAndCurrency;
        }
    }

    private void OnDestroy()
    {
        StoreEvents.OnMarketPurchase -= OnMarketPurchase;
    }
}
