/*
 * Keeps the base animal behaviour and changes only the loot to meat alone.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Models
{
  public class Crab : Animal
  {
    protected override void SetDeadReward(Collider colliderObj)
    {
      var invBox = colliderObj.gameObject.AddComponent<InventoryBox>();
      invBox.MaxSlots = 8;
      invBox.InitialItems = new Dictionary<string, int>();
      // The upper bound is excluded, so this always gives 1 Meat.
      invBox.InitialItems["Meat"] = UnityEngine.Random.Range(1, 2);
      invBox.Name = AnimalName;
      invBox.Init(Player.GameManager);
      invBox.Undestroyable = true;
    }
  }
}
