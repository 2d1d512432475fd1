/*
 * Plain containers for saving inventories: a list of records, each with a slot count and saved
 * item holders.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models
{
    public class InventoryBaseListSaveModel
    {
        public List<InventoryBaseSaveModel> InventoryList = new List<InventoryBaseSaveModel>();
    }

    public class InventoryBaseSaveModel
    {
        public int SlotAmount;
        public List<ItemHolderSaveModel> Items = new List<ItemHolderSaveModel>();
    }
}
