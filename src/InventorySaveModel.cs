/*
 * Holds a saved inventory as nine string-keyed dictionaries, all empty at creation. For each slot
 * group (main, quick and equip), one dictionary maps keys to an item string, one to an amount and
 * one to current durability.
 */
using System.Collections.Generic;

/// <summary>
/// Класс сохранения инвентаря
/// </summary>
public class InventorySaveModel
{
    public Dictionary<string, string> ItemsInSlots = new Dictionary<string, string>();
    public Dictionary<string, int> ItemsAmountInSlots = new Dictionary<string, int>();
    public Dictionary<string, int> ItemsCurrentDurabilityInSlots = new Dictionary<string, int>();
    public Dictionary<string, string> ItemsInQuickSlots = new Dictionary<string, string>();
    public Dictionary<string, int> ItemsAmountInQuickSlots = new Dictionary<string, int>();
    public Dictionary<string, int> ItemsCurrentDurabilityInQuickSlots = new Dictionary<string, int>();
    public Dictionary<string, string> ItemsInEquipSlots = new Dictionary<string, string>();
    public Dictionary<string, int> ItemsAmountInEquipSlots = new Dictionary<string, int>();
    public Dictionary<string, int> ItemsCurrentDurabilityInEquipSlots = new Dictionary<string, int>();
}
