/*
 * Runs an oil-burning converter. Fuel items of type Jir placed in the two-slot source inventory
 * burn one unit at a time, and each finished unit adds its burning energy, which is spent cooking
 * suitable source items into the two-slot destination inventory. StartFire picks or resumes fuel;
 * Update times the burn, and on burnout it calls RefreshCooking and then StartFire again, so
 * burning chains on until no Jir is left or StopFire runs. Start must run first, because it builds
 * the panel, sets up both inventories and hooks the panel buttons. The lamp can also be hit,
 * broken, carried and placed.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Resource;
using Assets.Scripts.UI.InventoryControllers;
using UnityEngine;

/// <summary>
/// Класс логики горелки
/// </summary>
public class OilLampInteractive : MonoBehaviour, IDestructibleThing, IInventoryThing, Assets.Scripts.Models.Interactive.IBaseInteractive, Assets.Scripts.Models.Interactive.IMoveable
{
    /// <summary>
    /// Объект света и огня
    /// </summary>
    public GameObject LightGameObject;

    /// <summary>
    /// The unit being burned; StartFire creates it with amount 1 taken from a source slot, and
    /// Update clears it at burnout.
    /// </summary>
    public ItemHolder CurrentFuel;

    public AudioSource AudioSource;

    public GameObject PanelPrefab;

    private GameManager _gameManager;

    private ItemConvertPanel _panel;

    public float StrengthPoints;

    private float _maxHp;

    public InventoryBase SourceInventory = new InventoryBase();

    public InventoryBase DestinationInventory = new InventoryBase();

    private Transform _oldParentTransform;

    /// <summary>
    /// Energy from burnt fuel not yet spent on cooking; it carries over between fuel units only
    /// while something cookable is present.
    /// </summary>
    private float _energyAccumulated;

    /// <summary>
    /// Seconds the current fuel has burned; StopFire leaves this untouched, so a restart continues
    /// the same unit.
    /// </summary>
    private float _currentBurnTime;

    /// <summary>
    /// Burn duration of the current fuel, taken from its TimeOfBurning.
    /// </summary>
    private float _currentBurnOutTime;

    private bool _isBurning;

    private bool _isUsing;

    public string IsNotUsingLocalization
    {
        get { return null; }
    }

    void Start()
    {
        _gameManager = FindObjectOfType<GameManager>();

        // The panel comes from the display manager and is wired below to this object's own
        // inventories.
        _panel = _gameManager.DisplayManager.ShowView(PanelPrefab) as ItemConvertPanel;
        SourceInventory.MaxSlotsAmount = 2;
        DestinationInventory.MaxSlotsAmount = 2;
        SourceInventory.Init();
        DestinationInventory.Init();
        _panel.InputInventory = SourceInventory;
        _panel.OutputInventory = DestinationInventory;
        _panel.Init(_gameManager);
        _panel.Hide();

        // The optional GameObject parameter lets these methods serve as click handlers and also be
        // called with no argument.
        UIEventListener.Get(_panel.StartConvertButton).onClick += StartFire;
        UIEventListener.Get(_panel.StopConvertButton).onClick += StopFire;

        // Starts unlit; the light is on exactly while _isBurning is true.
        LightGameObject.SetActive(false);

        _maxHp = StrengthPoints;
    }

    //Update is called once per frame
    void Update()
    {
        if (_isBurning)
        {
            _currentBurnTime += Time.deltaTime;
            if (_currentBurnTime >= _currentBurnOutTime)
            {
                // For example, fuel with EnergyOfBurning 30 adds 30 here before cooking is
                // attempted.
                _energyAccumulated += CurrentFuel.Item.EnergyOfBurning;
                RefreshCooking();
                CurrentFuel = null;
                _currentBurnTime = 0f;
                _isBurning = false;
                LightGameObject.SetActive(false);
                // Tries the next fuel unit at once, so burning continues without another click.
                StartFire();
            }
        }
    }

    public void StartFire(GameObject go = null)
    {
        if (_isBurning)
            return;

        // A fuel unit left over from StopFire resumes first, before any new unit is taken.
        if (CurrentFuel != null && CurrentFuel.Amount > 0)
        {
            _currentBurnOutTime = CurrentFuel.Item.TimeOfBurning;
            _isBurning = true;
            LightGameObject.SetActive(true);
            return;
        }

        // Takes the first slot that holds Jir with a positive amount; other items are skipped.
        for (var i = 0; i < SourceInventory.Slots.Count; i++)
        {
            var itemHolder = SourceInventory.Slots[i];
            if (itemHolder == null)
                continue;

            if (itemHolder.Item is Jir && itemHolder.Amount > 0)
            {
                if (CurrentFuel == null || CurrentFuel.Amount == 0)
                {
                    CurrentFuel = new ItemHolder(itemHolder.Item as Jir, 1);
                    // One unit moves from the slot into CurrentFuel, and an emptied slot is set to
                    // null.
                    itemHolder.ChangeAmount(-1);
                    _currentBurnOutTime = CurrentFuel.Item.TimeOfBurning;
                    if (itemHolder.Amount == 0)
                    {
                        SourceInventory.Slots[i] = null;
                    }
                    _panel.Refresh();
                    _isBurning = true;
                    LightGameObject.SetActive(true);
                    return;
                }
            }
        }
    }

    public void StopFire(GameObject go = null)
    {
        _isBurning = false;
        LightGameObject.SetActive(false);
    }

    private void RefreshCooking()
    {
        var isCooked = false;
        for (var i = 0; i < SourceInventory.Slots.Count; i++)
        {
            var itemHolder = SourceInventory.Slots[i];
            // Only items with a cooking result that list the oil lamp among their converter types
            // qualify.
            if (itemHolder != null
                && itemHolder.Amount > 0
                && itemHolder.Item.CookingResult != null
                && itemHolder.Item.ItemConverterTypes.Contains(ItemConverterType.OilLamp))
            {
                isCooked = true;
                // Cooks units while the energy strictly exceeds the cost per unit: 30 energy at
                // cost 10 over 5 units goes to 20, then 10, then stops, so two units cook and 10
                // energy stays.
                while (itemHolder.Amount > 0 && itemHolder.Item.EnergyToCook < _energyAccumulated)
                {
                    _energyAccumulated -= itemHolder.Item.EnergyToCook;
                    itemHolder.ChangeAmount(-1);
                    // Each result entry is added as a fresh holder of its key and amount for every
                    // unit cooked.
                    foreach (var resultItem in itemHolder.Item.CookingResult)
                    {
                        PlaceResult(new ItemHolder(resultItem.Key, resultItem.Value));
                    }
                    if (itemHolder.Amount == 0)
                    {
                        SourceInventory.Slots[i] = null;
                    }
                    _panel.Refresh();
                }
            }
        }
        // With nothing cookable, the stored energy is discarded instead of building up.
        if (!isCooked)
        {
            _energyAccumulated = 0;
        }
    }

    /// <summary>
    /// Положить результат
    /// </summary>
    /// <param name="itemHolder"></param>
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
        }
        else
        {
            _panel.Hide();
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

    public float GetHp()
    {
        return StrengthPoints;
    }

    public  float GetMaxHp()
    {
        return  _maxHp;
    }

    public List<InventoryBase> GetInventoryList()
    {
        return new List<InventoryBase>{SourceInventory,DestinationInventory};
    }

    /// <summary>
    /// The first entry becomes the source and the second the destination; a null or empty list
    /// changes nothing.
    /// </summary>
    public void SetInventoryList(List<InventoryBase> inventoryList)
    {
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
        // Kinematic while carried, so physics leaves the lamp at the player's hold point.
        GetComponent<Rigidbody>().isKinematic = true;
        return true;
    }

    public bool Place()
    {
        // The lamp keeps its world position under the old parent, and physics resumes.
        transform.parent = _oldParentTransform;
        GetComponent<Rigidbody>().isKinematic = false;
        return true;
    }

    void SelfDestroy()
    {
        // The panel is a separate object obtained from the display manager, so it is destroyed
        // together with the lamp; inventory contents are not dropped.
        Destroy(_panel.gameObject);
        Destroy(gameObject);
    }
}
