/*
 * Keeps the base animal behaviour and changes only the loot to a small box.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using UnityEngine;

namespace Assets.Scripts.Models
{
  public class Chicken : Animal
  {
    protected override void SetDeadReward(Collider colliderObj)
    {
      var invBox = colliderObj.gameObject.AddComponent<InventoryBox>();
      invBox.MaxSlots = 8;
      invBox.InitialItems = new Dictionary<string, int>();
      // Integer Random.Range excludes its upper bound, so Meat and Cloth are each always 1.
      invBox.InitialItems["Meat"] = UnityEngine.Random.Range(1, 2);
      invBox.InitialItems["Cloth"] = UnityEngine.Random.Range(1, 2);
      invBox.Name = AnimalName;
      invBox.Init(Player.GameManager);
      invBox.Undestroyable = true;
    }
  }
}
