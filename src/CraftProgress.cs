/*
 * Times one craft: Init sets the end time to now plus the item's craft time multiplied by the
 * amount, IsDone and GetRemainingTime compare that end time with Time.time, and GetItem returns
 * the stack once per Init.
 */
using Assets.Scripts.Models.Items;
using UnityEngine;

public class CraftProgress
{
    private bool _initialized;
    private bool _isDone;
    private float endTime;

    private ItemBase _item;
    private int _amount;

    public void Init(ItemBase item, int amount)
    {
        _isDone = false;

        endTime = Time.time + item.CraftTime * amount;

        _item = item;
        _amount = amount;

        _initialized = true;
    }

    public bool IsDone()
    {
        return Time.time >= endTime;
    }

    public float GetRemainingTime()
    {
        return endTime - Time.time;
    }

    public ItemHolder GetItem()
    {
        if (_isDone)
        {
            return null;
        }
        // Later calls return null until Init resets the flag.
        _isDone = true;
        return new ItemHolder(_item, _amount);
    }
}
