using System.Collections.Generic;
using Assets.Scripts.Controllers;

namespace Assets.Scripts.Models
{
    /// <summary>
    /// A world object that hits wear down.
    /// </summary>
    public interface IDestructibleThing
    {
        void Hit(ItemHolder item);
        float GetHp();
        float GetMaxHp();
    }

    /// <summary>
    /// A world object that keeps inventories, saved with it.
    /// </summary>
    public interface IInventoryThing
    {
        List<InventoryBase> GetInventoryList();
        void SetInventoryList(List<InventoryBase> inventoryList);
    }
}
