/*
 * Keeps the base animal behaviour and changes only the loot amounts.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.Models
{
  public class Fox : Animal
  {
    protected override void SetDeadReward(Collider colliderObj)
    {
      var invBox = colliderObj.gameObject.AddComponent<InventoryBox>();
      invBox.MaxSlots = 8;
      invBox.InitialItems = new Dictionary<string, int>();
      // Upper bounds are excluded, so Meat and Cloth are always 2 and Jir is 1 or 2.
      invBox.InitialItems["Meat"] = UnityEngine.Random.Range(2, 3);
      invBox.InitialItems["Cloth"] = UnityEngine.Random.Range(2, 3);
      invBox.InitialItems["Jir"] = UnityEngine.Random.Range(1, 3);
      invBox.Name = AnimalName;
      invBox.Init(Player.GameManager);
      invBox.Undestroyable = true;
    }
  }
}
