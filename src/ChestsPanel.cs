/*
 * Sells a random chest for 500 caps and shows its contents. The panel has two states, closed and
 * opened, shown by activating OpenObject or GetObject. The same button buys a chest or, once
 * opened, clears the shown rewards and returns to the closed state. Opening deducts caps, picks
 * one reward list at random and creates one ChestItem per entry, each granting its items as it is
 * created. Without enough caps, the in-game shop panel opens instead.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Environment;
using Assets.Scripts.UI.Menu;
using UnityEngine;

public class ChestsPanel : UIView
{
    private const int _chestPrice = 500;

    public GameObject OpenChestButton;
    public GameObject CancelButton;
    public UILabel PriceLabel;
    public UIGrid ItemsGrid;
    public GameObject ItemPrefab;
    public GameObject OpenObject;
    public GameObject GetObject;

    /// <summary>
    /// Maps a random roll to a reward list; Init fills it with keys 0 through 12.
    /// </summary>
    private Dictionary<int, List<AmountItem>> _items = new Dictionary<int, List<AmountItem>>();
    private bool _isOpened;
    /// <summary>
    /// Reward rows now shown in the grid, destroyed when the panel is reset.
    /// </summary>
    private List<GameObject> _currentItems = new List<GameObject>();

    public override void Init(GameManager gameManager)
    {
        base.Init(gameManager);
        _isOpened = false;
        OpenObject.SetActive(!_isOpened);
        GetObject.SetActive(_isOpened);

        PriceLabel.text = _chestPrice.ToString();
        _items[0] = new List<AmountItem> { new AmountItem("Bow", 1), new AmountItem("Arrow", 10) };
        _items[1] = new List<AmountItem> { new AmountItem("Colt", 1), new AmountItem("ColtAmmo", 10) };
        _items[1] = new List<AmountItem>{new AmountItem("Mp44", 1), new AmountItem("Mp44Ammo", 20)};
        _items[2] = new List<AmountItem> { new AmountItem("Wood", 100), new AmountItem("Stone", 50) };
        _items[3] = new List<AmountItem> { new AmountItem("Bear Rug", 1), new AmountItem("Wood Plank", 100) };
        _items[4] = new List<AmountItem> { new AmountItem("CoffeePack", 5), new AmountItem("MedKit Large", 3) };
        _items[5] = new List<AmountItem> { new AmountItem("Carbine", 1), new AmountItem("CarbineAmmo", 10) };
        _items[6] = new List<AmountItem> { new AmountItem("Bottled Water", 6), new AmountItem("Meat Grilled", 10) };
        _items[7] = new List<AmountItem> { new AmountItem("SandResource", 50) };
        _items[8] = new List<AmountItem> { new AmountItem("Brick", 50), new AmountItem("Glass Window Wall", 5) };
        _items[9] = new List<AmountItem> { new AmountItem("LeatherCap", 1), new AmountItem("LeatherVest", 1), new AmountItem("LeatherPants", 1), new AmountItem("LeatherBoots", 1) };
        _items[10] = new List<AmountItem> { new AmountItem("Boots", 1), new AmountItem("Cap", 1), new AmountItem("Pants", 1), new AmountItem("Vest", 1) };
        _items[11] = new List<AmountItem> { new AmountItem("Mystical crystal", 50) };
        _items[12] = new List<AmountItem> { new AmountItem("Grenade", 10) };

        UIEventListener.Get(CancelButton).onClick += OnCancelButtonClick;
        UIEventListener.Get(OpenChestButton).onClick += OnOpenChestButtonClick;
    }

    /// <summary>
    /// When opened, the button resets the panel: rows are destroyed and the list cleared, so the
    /// next chest starts from an empty grid.
    /// </summary>
    void OnOpenChestButtonClick(GameObject go)
    {
        if (_isOpened)
        {
            foreach (GameObject currentItem in _currentItems)
            {
                Destroy(currentItem);
            }
            _currentItems.Clear();
            _isOpened = false;
            OpenObject.SetActive(!_isOpened);
            GetObject.SetActive(_isOpened);
            return;
        }
        if (PayPrice())
        {
            Award();
        }else
        {
            GameObject ingameShopPanel = Resources.Load<GameObject>("Prefabs/UI/IngameShopPanel");
            UiIngameShopView view = NGUITools.AddChild(UIRoot.list[0].gameObject, ingameShopPanel).GetComponent<UiIngameShopView>();
            view.Init(GameManager);
        }
    }

    private void Award()
    {
        _isOpened = true;
        OpenObject.SetActive(!_isOpened);
        GetObject.SetActive(_isOpened);
        // Random.Range with int bounds excludes the upper bound, so with keys 0 to 12 and Count 13
        // every key can be drawn and none is out of range.
        List<AmountItem> itemsList = _items[UnityEngine.Random.Range(0, _items.Count)];
        foreach (AmountItem amountItem in itemsList)
        {
            ChestItem item = NGUITools.AddChild(ItemsGrid.gameObject, ItemPrefab).GetComponent<ChestItem>();
            item.Init(amountItem.Item, amountItem.Amount, GameManager);
            // Rewards are granted as each row is built, so every entry saves and logs on its own.
            item.AddItem();
            _currentItems.Add(item.gameObject);
        }
        
        ItemsGrid.Reposition();
        GameManager.SoundManager.PlaySound("open_chest");
    }

    void OnCancelButtonClick(GameObject go)
    {
        Hide();
    }

    /// <summary>
    /// A balance of exactly 500 caps is enough and leaves 0.
    /// </summary>
    private bool PayPrice()
    {
        int caps = PlayerCaps.GetCaps();
        if (_chestPrice <= caps)
        {
            caps -= _chestPrice;
            PlayerCaps.WriteCaps(caps);
            return true;
        }
        return false;
    }
}
