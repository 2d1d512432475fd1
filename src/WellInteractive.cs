/*
 * Makes a well that fills empty containers with water and lets the player drink. Start builds the
 * panel through the display manager with one-slot source and destination inventories. It hooks the
 * start button to StartWell and the use button to DrinkWater. Each StartWell call turns one empty
 * container from the source into one filled item in the destination. Use toggles both the panel
 * and the player's inventory view. The well can also be hit, broken, carried and placed.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.UI.InventoryControllers;
using UnityEngine;

/// <summary>
/// Класс логики колодца
/// </summary>
public class WellInteractive : MonoBehaviour, IDestructibleThing, IInventoryThing, Assets.Scripts.Models.Interactive.IBaseInteractive, Assets.Scripts.Models.Interactive.IMoveable
{
    public GameObject WellPanelPrefab;

    private GameManager _gameManager;

    private ItemConvertPanel _panel;

    private bool _isUsing;

    private Transform _oldParentTransform;

    public float StrengthPoints;

    private float _maxHp;

    public InventoryBase SourceInventory = new InventoryBase();

    public InventoryBase DestinationInventory = new InventoryBase();

    public string IsNotUsingLocalization
    {
        get { return null; }
    }

    void Start()
    {
        _gameManager = FindObjectOfType<GameManager>();

        _panel = _gameManager.DisplayManager.ShowView(WellPanelPrefab) as ItemConvertPanel;
        // Single slots, so StartWell only ever looks at index 0.
        SourceInventory.MaxSlotsAmount = 1;
        DestinationInventory.MaxSlotsAmount = 1;
        SourceInventory.Init();
        DestinationInventory.Init();
        _panel.InputInventory = SourceInventory;
        _panel.OutputInventory = DestinationInventory;
        _panel.Init(_gameManager);
        _panel.Hide();

        _maxHp = StrengthPoints;

        UIEventListener.Get(_panel.StartConvertButton).onClick += StartWell;
        UIEventListener.Get(_panel.UseButton).onClick += DrinkWater;
    }

    /// <summary>
    /// Напиться воды
    /// </summary>
    public void DrinkWater(GameObject go)
    {
        // Sets thirst straight to 100, whatever the inventories hold.
        _gameManager.Player.Thirst = 100f;
    }

    /// <summary>
    /// Наполнить пустую тару водой
    /// </summary>
    public void StartWell(GameObject go = null)
    {
        if (SourceInventory.Slots[0] == null)
            return;

        var itemHolder = SourceInventory.Slots[0];
        // Items that are not empty packing are left untouched.
        if (itemHolder.Item.IsEmptyPacking)
        {
            // One unit per call: 3 empty containers become 2 in the source and 1 of the
            // PackingItem item in the destination.
            PlaceResult(FactoryManager.ItemHolderFactory.GetItem(itemHolder.Item.PackingItem, 1));
            itemHolder.ChangeAmount(-1);
            if (itemHolder.Amount == 0)
            {
                SourceInventory.Slots[0] = null;
            }
            _panel.Refresh();
        }
    }

    private void PlaceResult(ItemHolder itemHolder)
    {
        DestinationInventory.Add(itemHolder);
        _panel.Refresh();
    }

    public bool Use()
    {
        if (!_panel.IsShowing)
        {
            _panel.Show();
            _panel.Refresh();
            // Opening the well also opens the player's inventory, and closing the well hides it
            // again.
            _gameManager.Player.MainHud.ShowInventory(false);
        }
        else
        {
            _panel.Hide();
            _gameManager.Player.MainHud.HideInventory();
        }
        return true;
    }

    /// <summary>
    /// True only while the panel is open.
    /// </summary>
    public bool IsUsing()
    {
        _isUsing = false;

        if (_panel.IsShowing)
        {
            _isUsing = true;
        }

        return _isUsing;
    }

    public void Hide()
    {
        _panel.Hide();
    }

    public void Hit(ItemHolder item)
    {
        StrengthPoints -= item.Item.DamagePoints;
        if (StrengthPoints <= 0)
        {
            SelfDestroy();
        }
    }

    void SelfDestroy()
    {
        // The panel is destroyed with the well; items in its inventories are not dropped.
        Destroy(_panel.gameObject);
        Destroy(gameObject);
    }

    public float GetHp()
    {
        return StrengthPoints;
    }

    public float GetMaxHp()
    {
        return _maxHp;
    }

    public List<InventoryBase> GetInventoryList()
    {
        return new List<InventoryBase>{SourceInventory,DestinationInventory};
    }

    public void SetInventoryList(List<InventoryBase> inventoryList)
    {
        // The first entry becomes the source and the second the destination; a null or empty list
        // changes nothing.
        if (inventoryList != null && inventoryList.Count > 0)
        {
            SourceInventory = inventoryList[0];
            DestinationInventory = inventoryList[1];
        }
    }

    public bool Grab(PlayerViewController player)
    {
        _oldParentTransform = transform.parent;
        transform.parent = player.DropObjectSpawnPlace.transform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        // Kinematic while carried, so physics does not move the well.
        GetComponent<Rigidbody>().isKinematic = true;
        return true;
    }

    public bool Place()
    {
        // The well keeps its world position under the old parent, and physics resumes.
        transform.parent = _oldParentTransform;
        GetComponent<Rigidbody>().isKinematic = false;
        return true;
    }
}
