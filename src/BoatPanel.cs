/*
 * Lets the player sail to another island by paying either 2 CoffeePack or 6 MeatGrilled from the
 * inventory. SetIsland must be given the scene name before a travel button is pressed, because
 * LoadIsland loads that scene. On success the loading screen is shown, the resources are spent and
 * progress is saved. Then every UIView under the first UI root is destroyed and a from_boat pref
 * is set before the level loads.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items.Food;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Menu;
using UnityEngine;

public class BoatPanel : UIView
{
	public GameObject TravelButton;
	public GameObject TravelMeatButton;
	public GameObject CancelButton;
	public UILabel MeatLabel;

	private string _islandName;

	public override void Init(GameManager gameManager)
	{
		base.Init(gameManager);
		Hideable = true;
		UIEventListener.Get(TravelButton).onClick += OnTravelButtonClick;
		UIEventListener.Get(CancelButton).onClick += OnCancelButtonClick;
		UIEventListener.Get(TravelMeatButton).onClick += OnTravelMeatButtonClick;
	}

	public void SetIsland(string islandName)
	{
		_islandName = islandName;
	}

	private void OnTravelButtonClick(GameObject go)
	{
		LoadIsland(typeof(CoffeePack), 2);
	}

	private void OnTravelMeatButtonClick(GameObject go)
	{
		LoadIsland(typeof(MeatGrilled), 6,false, MeatLabel);
	}

	/// <summary>
	/// With too few resources, the coffee route opens the in-game shop and the meat route turns the
	/// given label red; nothing is spent in either case.
	/// </summary>
	private void LoadIsland(Type typeResource, int amount, bool showShop = true, UILabel label = null)
	{
		if (GameManager.Player.Inventory.GetAmountResource(typeResource) >= amount)
		{
			GameObject.FindWithTag("LoadingScreen").GetComponent<UIPanel>().enabled = true;
			// Resources are spent before saving, so the saved game already lacks them.
			GameManager.Player.Inventory.UseResource(typeResource, amount);
			if (!PlayerPrefbsManager.IsTrue("AnotherPlayerIslands"))
			{
				GameManager.SaveProgress(false);
			}
			// The true argument also collects inactive views, so hidden panels are destroyed as
			// well.
			UIView[] uis = UIRoot.list[0].GetComponentsInChildren<UIView>(true);
			foreach (UIView ui in uis)
			{
				Destroy(ui.gameObject);
			}
			PlayerPrefs.SetInt("from_boat", 1);
			Application.LoadLevel(_islandName);
			Hide();
		}
		else
		{
			if (showShop)
			{
				GameObject ingameShopPanel = Resources.Load<GameObject>("Prefabs/UI/IngameShopPanel");
				UiIngameShopView view = NGUITools.AddChild(UIRoot.list[0].gameObject, ingameShopPanel).GetComponent<UiIngameShopView>();
				view.Init(GameManager);
			}
			else
			{
				if(label != null)
				{
					label.color = Color.red;
				}
			}
		}
	}

	private void OnCancelButtonClick(GameObject go)
	{
		Hide();
	}

	/// <summary>
	/// Instantiates the prefab under the first UI root without calling Init on it.
	/// </summary>
	public static void ShowPanel(string panelPath)
	{
		GameObject panelPrefab = Resources.Load<GameObject>(panelPath);
		NGUITools.AddChild(UIRoot.list[0].gameObject, panelPrefab);
	}
}
