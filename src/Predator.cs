/*
 * Makes the animal attack the player. When FearAmount passes AffraidFearAmount and the player is
 * not InHouse, it targets the player and runs at RunSpeed. Within about 2.8 units it cycles an
 * Attack animation that damages the player each time the timer expires. Otherwise it wanders like
 * the base animal, and losing fear while in Run or Attack returns it to Idle with a new habitat
 * target. Hit adds extra fear and widens the squared range used for the chase.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using UnityEngine;

public class Predator : Animal
{
  public float DamagePerSec;
  public float DamageAnimTime;
  public String AttackSound;

  /// <summary>
  /// Squared 400 is 20 units of distance between CurrentPoint and TargetPoint.
  /// </summary>
  private float _defaultDistanceToAttack = 400f;
  private float _damageTimer;
  private float _sqrDistToPlayer;
  /// <summary>
  /// Keeps DamagePlayer running until the current attack cycle finishes, even if the gap grows.
  /// </summary>
  private bool _attackInProgress;
  private float _currentDistanceToAttack;

  private GameManager _gameManager;

  protected override void Init()
  {
    AnimationStates = new List<string>() {"Idle", "Walk", "Run", "Death", "Attack"};

    SetAnimationState("Idle");

    CurrentIdleTime = 7f;
    CurrentState = AnimalState.Idle;

    FearAmount = 0;
    AffraidFearAmount = 1.0f;
    MaxFearAmount = 2.0f;

    _currentDistanceToAttack = _defaultDistanceToAttack;

    // Looked up once by object name; the attack sound below uses its SoundManager.
    _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
  }

  protected override void OnUpdate()
  {
    if (!IsDead && Player != null)
    {
      UpdateSqrDistanceToPlayer();

      // Near reports to the player use 8 units (squared 64), tighter than the base 10.
      if (SqrDistanceToPlayer < 64f)
      {
        Player.UpdateNearAnimal(SqrDistanceToPlayer, this);
      }
    }

    CalculateFearAmount();
    if (Player == null)
    {
      return;
    }

    // A player inside a house stops the chase whatever the fear level.
    var isFear = FearAmount > AffraidFearAmount && !Player.InHouse;
    _sqrDistToPlayer = (TargetPoint - CurrentPoint).sqrMagnitude;

    if (isFear)
    {
      if (CurrentState != AnimalState.Run && _sqrDistToPlayer > 8f)
      {
        UpdateTargetPoint();
        CurrentState = AnimalState.Run;
        MoveSpeed = RunSpeed;
        SetAnimationState("Run");
      }
    }
    else if (CurrentState == AnimalState.Run || CurrentState == AnimalState.Attack)
    {
      // Reached when fear is gone or the player is in a house while the predator was running or
      // attacking; it snaps to face a fresh habitat target.
      CurrentState = AnimalState.Idle;
      MoveSpeed = WalkSpeed;
      CurrentIdleTime = 7f;
      SetAnimationState("Idle");

      UpdateTargetPoint();
      CachedTransform.localRotation = ToRotation;
    }

    // A hit raises this threshold to 20000 until the first frame inside it, after which 400
    // applies again.
    if (_sqrDistToPlayer < _currentDistanceToAttack)
    {
      _currentDistanceToAttack = _defaultDistanceToAttack;

      if (isFear)
      {
        UpdateTargetPoint();

        // Each approach frame resets _damageTimer, so an attack cycle always lasts a full
        // DamageAnimTime, and an attack already under way continues even if the gap grows.
        if (_sqrDistToPlayer > 8f && !_attackInProgress)
        {
          CalculateMovement();

          _damageTimer = DamageAnimTime;
        }
        else
        {
          DamagePlayer();
        }

        CachedTransform.localRotation = ToRotation;

        return;
      }

      // Because arrival here means within 20 units, a walk ends as soon as the predator is that
      // close to its target.
      if (CurrentState == AnimalState.Walk)
      {
        SetAnimationState("Idle");
        CurrentState = AnimalState.Idle;

        return;
      }

      if (CurrentState == AnimalState.Idle)
      {
        if (CurrentIdleTime > 0)
        {
          CurrentIdleTime -= Time.deltaTime;
        }
        else
        {
          UpdateTargetPoint();
          CurrentIdleTime = 7f;
          SetAnimationState("Walk");
          CurrentState = AnimalState.Walk;

          return;
        }
      }
    }
    else
    {
      if (CurrentState == AnimalState.Idle)
      {
        if (CurrentIdleTime > 0)
        {
          CurrentIdleTime -= Time.deltaTime;

          return;
        }
        else
        {
          UpdateTargetPoint();
          CurrentIdleTime = 7f;
          SetAnimationState("Walk");
          CurrentState = AnimalState.Walk;
          return;
        }
      }
      else
      {
        CalculateMovement();
      }
    }
  }

  public override void Hit(float damage, Vector3? hitPosition = null)
  {
    base.Hit(damage, hitPosition);

    // Together with the base Hit's 4, fear rises by 14, which keeps the predator chasing for about
    // 13 seconds once the player leaves the 10-unit radius.
    FearAmount += 10f;
    _currentDistanceToAttack = 20000f;
  }

  protected override void UpdateTargetPoint()
  {
    // The player's position is used only while the player is alive, fear is above the threshold
    // and the player is outside a house.
    if (Player.Health <= 0f || FearAmount <= AffraidFearAmount || Player.InHouse)
    {
      base.UpdateTargetPoint();

      return;
    }

    var playerPos = Player.transform.localPosition;
    // Aims at the player's x and z on the ground, 0.1 below the sampled terrain height, like the
    // habitat targets.
    TargetPoint = new Vector3(playerPos.x, 0, playerPos.z);
    TargetPoint.y = Terrain.activeTerrain.SampleHeight(TargetPoint);

    TargetPoint.y -= 0.1f;

    FromRotation = transform.localRotation;

    MoveDirection = (TargetPoint - CurrentPoint).normalized;

    ToRotation = Quaternion.LookRotation(MoveDirection);

    RotationTime = 0;
  }

  private void CalculateFearAmount()
  {
    if (Player == null)
    {
      // With no player, the predator is placed at the local origin every frame.
      transform.localPosition = Vector3.zero;
      return;
    }

    if (Player.Health > 0f && (CachedTransform.localPosition - Player.transform.localPosition).sqrMagnitude < 100f)
    {
      if (FearAmount < MaxFearAmount)
      {
        FearAmount += Time.deltaTime;
      }
    }
    else if (FearAmount > 0f)
    {
      FearAmount -= Time.deltaTime;
    }
  }

  private void CalculateMovement()
  {
    if (RotationTime < 1.0f)
    {
      CachedTransform.localRotation = Quaternion.Lerp(FromRotation, ToRotation, RotationTime);
      RotationTime += Time.deltaTime;
    }

    CurrentPoint += MoveDirection * MoveSpeed * Time.deltaTime;
    CurrentPoint.y = Terrain.activeTerrain.SampleHeight(CurrentPoint) + AnimalHeight;

    CachedTransform.localPosition = CurrentPoint;
  }

  protected override void SetDeadReward(Collider colliderObj)
  {
    var invBox = colliderObj.gameObject.AddComponent<Assets.Scripts.Models.InventoryBox>();
    invBox.MaxSlots = 8;
    invBox.InitialItems = new Dictionary<string, int>();
    invBox.InitialItems["Meat"] = UnityEngine.Random.Range(4, 6);
    invBox.InitialItems["Cloth"] = UnityEngine.Random.Range(8, 12);
    invBox.InitialItems["Jir"] = UnityEngine.Random.Range(6, 14);
    invBox.Name = AnimalName;
    invBox.Init(Player.GameManager);
    invBox.Undestroyable = true;
  }

  private void DamagePlayer()
  {
    UpdateTargetPoint();
    CachedTransform.localRotation = ToRotation;

    if (CurrentState != AnimalState.Attack)
    {
      CurrentState = AnimalState.Attack;
      SetAnimationState("Attack");
      _attackInProgress = true;
    }

    // Once the countdown has begun, the attack stays in progress until the timer runs out.
    if (_damageTimer < DamageAnimTime - 0.005f)
    {
      _attackInProgress = true;
    }

    _damageTimer -= Time.deltaTime;

    if (_damageTimer <= 0)
    {
      _damageTimer = DamageAnimTime;

      if (!String.IsNullOrEmpty(AttackSound))
      {
        _gameManager.SoundManager.PlaySound(AttackSound, null, 1f);
      }

      // Damage lands only if the gap is still within about 2.8 units when the cycle ends, once per
      // DamageAnimTime rather than per second.
      if (_sqrDistToPlayer < 8f)
      {
        Player.MakeDamage(DamagePerSec);
      }

      // Clearing the flag lets OnUpdate resume the approach when the player has moved away.
      _attackInProgress = false;
    }
  }
}
