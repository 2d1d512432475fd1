/*
 * Confirmation dialog whose sacrifice button starts a Soomla store purchase of the BUY_INNOS_SUVG
 * item and whose cancel button hides it.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Soomla.Store;
using UnityEngine;

internal class IENumerator
{
}

public class InnosPanel : Assets.Scripts.UI.UIView
{
    public GameObject SacrificeButton;
    public GameObject CancelButton;

    public override void Init(GameManager gameManager)
    {
        base.Init(gameManager);
        Hideable = true;
        UIEventListener.Get(SacrificeButton).onClick += OnSacrificeButtonClick;
        UIEventListener.Get(CancelButton).onClick += OnCancelButtonClick;
    }

    private void OnCancelButtonClick(GameObject go)
    {
			Hide();
    }
	
	 private void OnSacrificeButtonClick(GameObject go)
	 {
		// Only starts the store purchase; nothing is granted or updated in this class.
		SoomlaStore.BuyMarketItem(OceanIsHomeAssets.BUY_INNOS_SUVG.ItemId, "completed");
	 }
}
