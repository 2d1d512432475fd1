/*
 * Drives the first-person view of the held weapon. One of five animators is enabled by item name,
 * and its triggers follow movement, firing and reloading. The magazine count lives on the
 * ItemBase, the ammo total comes from the player's inventory, and the HUD label shows both. The
 * Reloading and Fireing flags, set by timed coroutines, make SetState ignore requests until they
 * clear. Init must run before SetCurrentWeapon, Fire or any inventory change, since all of these
 * use the GameManager it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Items;
using UnityEngine;

public class FireWeaponController : MonoBehaviour
{
    public Animator CarbineAnimator;
    public Animator ColtAnimator;
    public Animator Mp44Animator;
    public Animator GrenadeAnimator;
    public Animator StenAnimator;

    public Animator CurrentWeaponAnimator { get; private set; }
    public FireWeaponStates CurrentState { get; private set; }
    public bool Reloading { get; private set; }
    public bool Fireing { get; private set; }

    private ItemBase _currentItem;
    private Type _currentAmmoType;

    private GameManager _gameManager;

    /// <summary>
    /// All weapon views start hidden until a weapon is selected.
    /// </summary>
    private void Start()
    {
        CarbineAnimator.gameObject.SetActive(false);
        ColtAnimator.gameObject.SetActive(false);
        Mp44Animator.gameObject.SetActive(false);
        GrenadeAnimator.gameObject.SetActive(false);
        StenAnimator.gameObject.SetActive(false);
    }

    public void Init(GameManager gameManager)
    {
        _gameManager = gameManager;
        // Inventory changes refresh the ammo view and can start an automatic reload.
        _gameManager.Player.Inventory.OnChange += InventoryAmountChange;
    }

    public void SetCurrentWeapon(ItemBase item, Type ammoType)
    {
        _currentItem = item;
        _currentAmmoType = ammoType;

        CarbineAnimator.gameObject.SetActive(false);
        ColtAnimator.gameObject.SetActive(false);
        Mp44Animator.gameObject.SetActive(false);
        GrenadeAnimator.gameObject.SetActive(false);
        StenAnimator.gameObject.SetActive(false);

        // Selection is by exact item name. Any other name leaves no animator, so SetState does
        // nothing for that item.
        switch (_currentItem.Name)
        {
            case "Carbine":
                CarbineAnimator.gameObject.SetActive(true);
                CurrentWeaponAnimator = CarbineAnimator;
                break;
            case "Colt":
                ColtAnimator.gameObject.SetActive(true);
                CurrentWeaponAnimator = ColtAnimator;
                break;

            case "Mp44":
                Mp44Animator.gameObject.SetActive(true);
                CurrentWeaponAnimator = Mp44Animator;
                break;

            case "Grenade":
                GrenadeAnimator.gameObject.SetActive(true);
                CurrentWeaponAnimator = GrenadeAnimator;
                break;

            case "Sten":
                StenAnimator.gameObject.SetActive(true);
                CurrentWeaponAnimator = StenAnimator;
                break;

            default:
                CurrentWeaponAnimator = null;
                break;
        }

        if(CurrentWeaponAnimator != null)
        {
            // Rebind resets the animator so the newly shown view starts from its default state.
            CurrentWeaponAnimator.Rebind();
        }

        // Items with a MaxMagazine of zero or less get no ammo display and go straight to Idle.
        if(_currentItem.MaxMagazine > 0)
        {
            var amount = _gameManager.Player.Inventory.GetAmountResource(_currentAmmoType);
            SetAmmoView(amount);
            // An empty magazine with ammo in the inventory reloads at once instead of idling.
            if (_currentItem.CurrentMagazine == 0 && amount > 0)
            {
                Reload(amount);
            }else
            {
                SetState(FireWeaponStates.Idle);
            }
        }
        else
        {
            SetState(FireWeaponStates.Idle);
        }
    }

    /// <summary>
    /// The inventory total is treated as including the loaded rounds. The magazine is capped at
    /// that total, and the label shows the magazine over the rest. A total of 25 with 10 loaded
    /// reads "10/15"; a total of 4 with 10 loaded drops the magazine to 4 and reads "4/0".
    /// </summary>
    private void SetAmmoView(int amount)
    {
        if(_currentItem == null) { return; }

        if (_gameManager.Player.MainHud != null)
        {
            _gameManager.Player.MainHud.CurrentAmmoObject.SetActive(true);
        }

        if (amount < _currentItem.CurrentMagazine)
        {
            _currentItem.CurrentMagazine = amount;
        }

        if (_gameManager.Player.MainHud == null) { return; }
        var label = _gameManager.Player.MainHud.CurrentAmmoObject.GetComponentInChildren<UILabel>();
        label.text = _currentItem.CurrentMagazine + "/" + (amount - _currentItem.CurrentMagazine);
    }

    public void DisableCurrentWeapon()
    {
        if(CurrentWeaponAnimator != null)
        {
            CurrentWeaponAnimator.Rebind();
            CurrentWeaponAnimator.gameObject.SetActive(false);
            // Also hides the ammo HUD.
            _gameManager.Player.MainHud.CurrentAmmoObject.SetActive(false);
            CurrentWeaponAnimator = null;
        }
    }

    private void InventoryAmountChange()
    {
        if(_currentItem == null) { return; }
        // Returns early when no weapon view is active, for example after DisableCurrentWeapon.
        if (CarbineAnimator.gameObject.activeSelf == false 
            && ColtAnimator.gameObject.activeSelf == false 
            && Mp44Animator.gameObject.activeSelf == false 
            && GrenadeAnimator.gameObject.activeSelf == false
            && StenAnimator.gameObject.activeSelf == false) 
        {
            return;
        }

        if (_currentItem.MaxMagazine > 0)
        {
            var amount = _gameManager.Player.Inventory.GetAmountResource(_currentAmmoType);
            SetAmmoView(amount);
            if (_currentItem.CurrentMagazine == 0 && amount > 0)
            {
                Reload(amount);
            }
        }
    }

    public void SetState(FireWeaponStates state)
    {
        // Requests are dropped while reloading or firing, so a timed animation is not cut off, and
        // CurrentState is not updated during it.
        if(CurrentWeaponAnimator == null || Reloading || Fireing) { return; }

        switch (state)
        {
            case FireWeaponStates.Idle:
                if(CurrentState != FireWeaponStates.Idle)
                {
                    CurrentWeaponAnimator.SetTrigger("idle");
                }
                break;

            // Walk and Run both use the "walk" trigger and fire it only on a change. Fire and both
            // reloads retrigger on every call.
            case FireWeaponStates.Walk:
                if (CurrentState != FireWeaponStates.Walk)
                {
                    CurrentWeaponAnimator.SetTrigger("walk");
                }
                break;

            case FireWeaponStates.Run:
                if (CurrentState != FireWeaponStates.Run)
                {
                    CurrentWeaponAnimator.SetTrigger("walk");
                }
                break;

            case FireWeaponStates.Fire:
                CurrentWeaponAnimator.SetTrigger("fire");
                break;

            case FireWeaponStates.Reload1:
                CurrentWeaponAnimator.SetTrigger("reload1");
                break;

            case FireWeaponStates.Reload2:
                CurrentWeaponAnimator.SetTrigger("reload2");
                break;


        }
        CurrentState = state;
    }

    public void Dry(bool playSound = true)
    {
        if (playSound)
        {
            _gameManager.SoundManager.PlaySound(_currentItem.DrySound, null, 1f);
        }
    }

    /// <summary>
    /// Fire does not check the magazine; Dry is the empty-click path. The ammo total is read before
    /// the shot and used for the HUD and any reload.
    /// </summary>
    public void Fire(bool playSound = true)
    {
        var amount = _gameManager.Player.Inventory.GetAmountResource(_currentAmmoType);

        if (playSound)
        {
            _gameManager.SoundManager.PlaySound(_currentItem.ShootSound, null, 1f);
        }
        _currentItem.CurrentMagazine--;
        SetState(FireWeaponStates.Fire);

        if (_currentItem.MaxMagazine > 0)
        {
            SetAmmoView(amount);
            if (_currentItem.CurrentMagazine == 0 && amount > 0)
            {
                Reload(amount);
            }
        }

        // Started last so that Fireing is still false when Reload calls SetState above. Otherwise
        // the Reload2 trigger would be dropped.
        StartCoroutine(WaitFireing());
    }

    /// <summary>
    /// The magazine is filled at once to MaxMagazine, or to the whole total when that is smaller
    /// (for example 12 with MaxMagazine 30). The animation and the 3 second lock follow.
    /// </summary>
    private void Reload(int currentAmount)
    {
        if(currentAmount >= _currentItem.MaxMagazine)
        {
            _currentItem.CurrentMagazine = _currentItem.MaxMagazine;
        }
        else
        {
            _currentItem.CurrentMagazine = currentAmount;
        }

        SetState(FireWeaponStates.Reload2);
        StartCoroutine(WaitReloading(currentAmount));
    }

    /// <summary>
    /// Locks SetState for 3 seconds, playing the reload sound 0.5 seconds in. It then refreshes the
    /// HUD with the total captured when the reload began.
    /// </summary>
    private IEnumerator WaitReloading(int currentAmount)
    {
        Reloading = true;
        yield return new WaitForSeconds(0.5f);

        if(_gameManager != null)
        {
            _gameManager.SoundManager.PlaySound(_currentItem.ReloadSound, null, 1f);
        }

        yield return new WaitForSeconds(2.5f);
        Reloading = false;
        if (_currentItem.MaxMagazine > 0)
        {
            SetAmmoView(currentAmount);
        }
        
    }

    /// <summary>
    /// Locks SetState for the item's AttackTime seconds after each shot.
    /// </summary>
    private IEnumerator WaitFireing()
    {
        Fireing = true;
        yield return new WaitForSeconds(_currentItem.AttackTime);
        Fireing = false;
    }


    private void OnDestroy()
    {
       if(_gameManager != null && _gameManager.Player != null)
        {
            // Unsubscribes so the inventory stops calling into this destroyed component.
            _gameManager.Player.Inventory.OnChange -= InventoryAmountChange;
        }
    }
}
