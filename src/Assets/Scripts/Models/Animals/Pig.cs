/*
 * Replaces the fear-driven wandering with a timer that alternates 3 seconds of walking with 5 to
 * 10 seconds of idling, and it ignores the player. Targets come from the farm's HabibatZone
 * instead of Habitat. Its loot gives more meat, and it removes the pig from the farm through
 * Interactive.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Interactive;
using UnityEngine;

namespace Assets.Scripts.Models.Animals
{
  public class Pig : Animal
  {
    public FarmInteractive Interactive;
    public ItemHolder ItemModel;

    protected override void UpdateTargetPoint()
    {
      var habTransf = Interactive.HabibatZone;
      var habPos = habTransf.position;
      TargetPoint = habPos + new Vector3(UnityEngine.Random.Range(habTransf.localScale.x / 2f, -habTransf.localScale.x / 2f), 0,
                                UnityEngine.Random.Range(habTransf.localScale.z / 2f, -habTransf.localScale.z / 2f));
      TargetPoint.y = Terrain.activeTerrain.SampleHeight(TargetPoint);

      TargetPoint.y -= 0.1f;

      FromRotation = transform.localRotation;

      MoveDirection = (TargetPoint - CurrentPoint).normalized;

      ToRotation = Quaternion.LookRotation(MoveDirection);

      RotationTime = 0;
      
    }

    protected override void OnUpdate()
    {
      // The timer is decremented at the end of the frame, so a state switch happens on the frame
      // after it reaches zero.
      if (CurrentIdleTime <= 0f)
      {
        switch (CurrentState)
        {
          case AnimalState.Idle:
            CurrentState = AnimalState.Walk;
            CurrentIdleTime = 3.0f;
            UpdateTargetPoint();
            SetAnimationState("Walk");
            break;
          case AnimalState.Walk:
            CurrentState = AnimalState.Idle;
            // Float Random.Range includes both ends, so the idle lasts 5 to 10 seconds.
            CurrentIdleTime = UnityEngine.Random.Range(5.0f,10.0f);
            SetAnimationState("Idle");
            break;
        }
      }

      if (CurrentState == AnimalState.Walk)
      {
        CalculateMovement();
      }
      // Only Walk frames move the pig; Idle frames just count down.
      if (CurrentIdleTime > 0f)
      {
        CurrentIdleTime -= Time.deltaTime;
      }
    }

    protected override void SetDeadReward(Collider colliderObj)
    {
      var invBox = colliderObj.gameObject.AddComponent<InventoryBox>();
      invBox.MaxSlots = 8;
      invBox.InitialItems = new Dictionary<string, int>();
      invBox.InitialItems["Meat"] = UnityEngine.Random.Range(10, 16);
      invBox.InitialItems["Cloth"] = UnityEngine.Random.Range(3, 7);
      invBox.InitialItems["Jir"] = UnityEngine.Random.Range(3, 7);
      invBox.Name = AnimalName;
      invBox.Init(Player.GameManager);
      invBox.Undestroyable = true;
      // Besides 10 to 15 Meat, the pig is removed from the farm by its ItemModel.
      Interactive.RemoveAnimal(ItemModel);
    }
  }
}
