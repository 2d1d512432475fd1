/*
 * Portal dialog that charges 100 MysticalCrystal once to open the portal and lets the player
 * travel without charge afterward. The PortalOpened pref decides both the labels Init shows and
 * whether LoadIsland charges. SetIsland must be called before travel, because its name is loaded
 * as the scene. Travel shows the loading screen, saves when allowed, destroys the UI views, sets a
 * from_portal pref and loads the level.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items.Other;
using Assets.Scripts.UI;

public class PortalPanel : UIView {
	public GameObject TravelButton;
	public GameObject CancelButton;			
	public UILabel DescrLabel;			
	public UILabel PriceLabel;		
	public UILabel ButtonLabel;			
	public UISprite PriceSpirte;
	private string _islandName;
	private int price = 100;

    public override void Init(GameManager gameManager)
    {
        base.Init(gameManager);
        Hideable = true;
		// Already opened: the description and price are hidden, and the button reads go.
		if (PlayerPrefbsManager.IsTrue("PortalOpened")) {
			DescrLabel.enabled = false;
				ButtonLabel.text = Localization.Get("go");			
			PriceLabel.enabled = false;	
				PriceSpirte.enabled = false;
		}else {
			DescrLabel.enabled = true;
				ButtonLabel.text = Localization.Get("open");				
				PriceLabel.text = "x" + price;
		}
        UIEventListener.Get(TravelButton).onClick += OnTravelButtonClick;
        UIEventListener.Get(CancelButton).onClick += OnCancelButtonClick;
    } 
	/// <summary>
	/// Only on the first showing is the DiaryPortal pref set and the diary sound played; later
	/// showings skip both.
	/// </summary>
	override public bool Show()
	{
		base.Show();
        if (!PlayerPrefbsManager.IsTrue("DiaryPortal"))
	    {
		    PlayerPrefbsManager.SetTrue("DiaryPortal");
		    GameManager.SoundManager.PlaySound("write_diary", null, 0.8f);
	    }
		return true;
	}
	
	public void SetIsland(string islandName)
	{
		_islandName = islandName;
	}

    private void OnTravelButtonClick(GameObject go)
    {
        LoadIsland();
    }

	private void LoadIsland()
	{
		// Either enough crystals or an already-open portal lets travel proceed.
		if (GameManager.Player.Inventory.GetAmountResource(typeof (MysticalCrystal)) >= price || PlayerPrefbsManager.IsTrue("PortalOpened"))
		{
            GameObject.FindWithTag("LoadingScreen").GetComponent<UIPanel>().enabled = true;
			// Crystals are charged only while the portal is still closed.
			if (!PlayerPrefbsManager.IsTrue("PortalOpened"))
			{
				GameManager.Player.Inventory.UseResource(typeof(MysticalCrystal), price);
			}
			if (!PlayerPrefbsManager.IsTrue("AnotherPlayerIslands"))
			{
				GameManager.SaveProgress(false);
			}
			// Marked open after payment, so every later trip skips the crystal charge.
			PlayerPrefbsManager.SetTrue("PortalOpened");
			UIView[] uis = UIRoot.list[0].GetComponentsInChildren<UIView>(true);
			foreach (UIView ui in uis)
			{
				Destroy(ui.gameObject);
			}
			PlayerPrefs.SetInt("from_portal", 1);
			Application.LoadLevel(_islandName);
			Hide();
		}
		else
		{
			// Not enough crystals: the price label tweens to red over 0.5 s, waits 0.5 s, then
			// tweens back to white.
			StartCoroutine(TweenToRed());
		}
	}

	IEnumerator TweenToRed()
	{
		TweenColor.Begin(PriceLabel.gameObject, 0.5f, Color.red);
		yield return new WaitForSeconds(0.5f);
		TweenColor.Begin(PriceLabel.gameObject, 0.5f, Color.white);
	}	

	private void OnCancelButtonClick(GameObject go)
	{
		Hide();
	}
}
