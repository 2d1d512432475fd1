/*
 * Drives a terrain-following animal each frame. Start caches the transform and calls the
 * overridable Init, then Update ticks the idle sound and, while the animal is alive, calls
 * OnUpdate. OnUpdate raises or lowers FearAmount from the squared distance to the player and
 * switches between Idle, Walk and Run. It then either picks a random habitat target through
 * UpdateTargetPoint or steps toward the current one with CalculateMovement. Hit lowers Health and,
 * at zero or below, marks the animal dead, plays the Death trigger and calls OnDeath, which
 * attaches loot through the overridable SetDeadReward and counts achievements.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using UnityEngine;

public partial class Animal : MonoBehaviour
{
  public PlayerViewController Player;
  public AnimalHabitatController Habitat;
  public String AnimalName;
  public float WalkSpeed;
  public float RunSpeed;
  public float AnimalHeight;
  public float Health;
  public Vector2 IdleSoundDelayRange = new Vector2(10f, 20f);

  public AudioSource AudioSoure;
  public string DeadSound;
  public string IdleSound;
  public Animator AnimatorContr;
  public GameObject BloodSplatPrefab;

  /// <summary>
  /// Kept squared, so callers compare it against squared radii: 100f means 10 units.
  /// </summary>
  public float SqrDistanceToPlayer { get; protected set; }

  protected AnimalState CurrentState;
  /// <summary>
  /// Grows by deltaTime per second while the player is near, but only while below MaxFearAmount,
  /// and Run starts once it passes AffraidFearAmount; Hit can push it above the maximum.
  /// </summary>
  protected float FearAmount;
  protected float AffraidFearAmount;
  protected float MaxFearAmount;

  protected List<String> AnimationStates = new List<string>();

  protected Transform CachedTransform;

  protected Vector3 TargetPoint;
  protected Vector3 CurrentPoint;

  protected Vector3 MoveDirection;
  protected Quaternion FromRotation;
  protected Quaternion ToRotation;
  protected float MoveSpeed;
  protected float RotationTime;

  protected float CurrentIdleTime;

  protected float IdleSoundDelay;
  public bool IsDead { get; protected set; }

  private void Start()
  {
    CachedTransform = transform;
    CurrentPoint = CachedTransform.localPosition;
    TargetPoint = CurrentPoint;
    MoveSpeed = WalkSpeed;

    if (AnimatorContr == null)
    {
      AnimatorContr = GetComponent<Animator>();
    }

    // Starts beyond the 100f near check, so the animal counts as far away until the first
    // UpdateSqrDistanceToPlayer call.
    SqrDistanceToPlayer = 1000f;

    // Init runs last because overrides call SetAnimationState, which needs the AnimatorContr
    // resolved above.
    Init();
  }

  protected virtual void Init()
  {
    // SetAnimationState resets only the triggers listed here, so subclasses that use extra
    // triggers must add them to this list.
    AnimationStates = new List<string>() {"Idle", "Walk", "Run", "Death"};

    SetAnimationState("Idle");

    // The animal waits 7 seconds before its first walk.
    CurrentIdleTime = 7f;
    CurrentState = AnimalState.Idle;

    FearAmount = 0;
    AffraidFearAmount = 1.0f;
    MaxFearAmount = 2.0f;

    IdleSoundDelay = UnityEngine.Random.Range(IdleSoundDelayRange.x, IdleSoundDelayRange.y);
  }

  /// <summary>
  /// The idle sound is ticked before the death check; PlayIdleSound skips it when the state is not
  /// Idle, as it is not after death.
  /// </summary>
  private void Update()
  {
    PlayIdleSound();

    if (IsDead)
      return;

    OnUpdate();
  }

  public virtual void Hit(float damage, Vector3? hitPosition = null)
  {
    // The splat is spawned whenever a hit deals more than 5 damage, even if the animal is already
    // dead.
    if (BloodSplatPrefab != null && damage > 5f)
    {
      StartCoroutine(BloodSplat(hitPosition));
    }

    if (IsDead)
      return;

    Health -= damage;

    if (Health <= 0)
    {
      IsDead = true;
      CurrentState = AnimalState.Dead;

      SetAnimationState("Death");

      OnDeath();
    }

    // Adding 4 lifts fear from 0 past both AffraidFearAmount and MaxFearAmount, so the animal runs
    // on the next frame; with the player out of range it needs 3 seconds of decay to fall back to
    // 1.
    FearAmount += 4f;
  }

  private System.Collections.IEnumerator BloodSplat(Vector3? hitPosition)
  {
    var splat = Instantiate(BloodSplatPrefab);
    // Without a hit position the splat appears at the animal's origin, and it is destroyed half a
    // second later.
    splat.transform.position = hitPosition.HasValue ? hitPosition.Value : transform.position;

    yield return new WaitForSeconds(0.5f);

    Destroy(splat);
  }

  protected void OnDeath()
  {
    // Loot is attached only when a collider exists on this object or its children.
    var col = GetComponentInChildren<Collider>();

    if (col != null)
    {
      SetDeadReward(col);
    }

    if (!String.IsNullOrEmpty(DeadSound))
    {
      Player.GameManager.SoundManager.PlaySound(DeadSound, AudioSoure, 1f);
    }

    //Achievements
    if (AnimalName == "Deer")
    {
      Achievements.IncrementBeginnerHunter();
    }
    else if (AnimalName == "Boar")
    {
      Achievements.IncrementHunter();
    }
    else if (AnimalName == "Bear")
    {
      Achievements.IncrementProfessionalHunter();
    }
    else if (AnimalName == "Rabbit")
    {
      Achievements.IncrementRabbitLower();
    }
    else if (AnimalName.Contains("Zombie"))
    {
      Achievements.IncrementZombieKiller();
      // The kill count is stored in PlayerPrefs, incremented there, and the stored value is read
      // back and passed on.
      var killedZombies = PlayerPrefs.GetInt("AmountKilledZombies", 0) + 1;
      PlayerPrefs.SetInt("AmountKilledZombies", killedZombies);
      Achievements.ChangeAmountKilledZombies(PlayerPrefs.GetInt("AmountKilledZombies", 0));
    }
  }

  /// <summary>
  /// Unity's integer Random.Range excludes its upper bound, so Meat is always 2, Cloth is 3 to 6
  /// and Jir is 4 to 9.
  /// </summary>
  protected virtual void SetDeadReward(Collider colliderObj)
  {
    var invBox = colliderObj.gameObject.AddComponent<InventoryBox>();
    invBox.MaxSlots = 8;
    invBox.InitialItems = new Dictionary<string, int>();
    invBox.InitialItems["Meat"] = UnityEngine.Random.Range(2, 3);
    invBox.InitialItems["Cloth"] = UnityEngine.Random.Range(3, 7);
    invBox.InitialItems["Jir"] = UnityEngine.Random.Range(4, 10);
    invBox.Name = AnimalName;
    invBox.Init(Player.GameManager);
    invBox.Undestroyable = true;
  }

  protected void UpdateSqrDistanceToPlayer()
  {
    SqrDistanceToPlayer = (CachedTransform.localPosition - Player.transform.localPosition).sqrMagnitude;
  }

  protected virtual void OnUpdate()
  {
    if (IsDead)
      return;

    UpdateSqrDistanceToPlayer();

    // Within 10 units the animal reports itself to the player and fear grows; farther away fear
    // decays toward zero by one per second.
    if (SqrDistanceToPlayer < 100f)
    {
      Player.UpdateNearAnimal(SqrDistanceToPlayer, this);

      if (FearAmount < MaxFearAmount)
      {
        FearAmount += Time.deltaTime;
      }
    }
    else if (FearAmount > 0f)
    {
      FearAmount -= Time.deltaTime;
    }

    // Fear above the threshold switches to Run at RunSpeed once; when fear drops back, the run
    // ends in Idle with a fresh 7-second wait.
    if (FearAmount > AffraidFearAmount)
    {
      if (CurrentState != AnimalState.Run)
      {
        CurrentState = AnimalState.Run;
        MoveSpeed = RunSpeed;
        SetAnimationState("Run");
      }
    }
    else if (CurrentState == AnimalState.Run)
    {
      CurrentState = AnimalState.Idle;
      MoveSpeed = WalkSpeed;
      CurrentIdleTime = 7f;
      SetAnimationState("Idle");
    }

    // Within 10 units of the target counts as arrived, and the gap includes the height offset,
    // since CurrentPoint sits AnimalHeight above the terrain and TargetPoint sits 0.1 below it;
    // nothing moves in this branch.
    if ((TargetPoint - CurrentPoint).sqrMagnitude < 100f)
    {
      if (CurrentState == AnimalState.Run)
      {
        // A running animal picks a new target on arrival instead of stopping, so it keeps fleeing
        // until fear drops.
        UpdateTargetPoint();
        CurrentIdleTime = 0;
        SetAnimationState("Run");
        return;
      }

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
      // Far from its target an idle animal waits out its timer before walking; Walk and Run fall
      // through to the movement step.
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
          MoveSpeed = WalkSpeed;
          SetAnimationState("Walk");
          CurrentState = AnimalState.Walk;

          return;
        }
      }

      CalculateMovement();
    }
  }

  protected void PlayIdleSound()
  {
    if (String.IsNullOrEmpty(IdleSound))
      return;

    // The delay counts down only while the animal is idle; when it expires, a new delay is drawn
    // from IdleSoundDelayRange before the sound plays.
    if (CurrentState != AnimalState.Idle || AudioSoure == null)
      return;

    if (IdleSoundDelay <= 0)
    {
      IdleSoundDelay = UnityEngine.Random.Range(IdleSoundDelayRange.x, IdleSoundDelayRange.y);
      Player.GameManager.SoundManager.PlaySound(IdleSound, AudioSoure, 1f);
    }

    IdleSoundDelay -= Time.deltaTime;
  }

  protected void CalculateMovement()
  {
    // RotationTime doubles as the lerp factor, so after each new target the turn from FromRotation
    // to ToRotation takes about one second.
    if (RotationTime < 1.0f)
    {
      CachedTransform.localRotation = Quaternion.Lerp(FromRotation, ToRotation, RotationTime);
      RotationTime += Time.deltaTime;
    }

    CurrentPoint += MoveDirection * MoveSpeed * Time.deltaTime;
    // The y set by the step is overwritten with the terrain height plus AnimalHeight.
    CurrentPoint.y = Terrain.activeTerrain.SampleHeight(CurrentPoint) + AnimalHeight;

    CachedTransform.localPosition = CurrentPoint;
  }

  protected virtual void UpdateTargetPoint()
  {
    var habTransf = Habitat.transform;
    var habPos = habTransf.position;
    // Picks a random x and z within half the habitat transform's scale on each side of its
    // position, so the habitat object's scale defines the roaming area.
    TargetPoint = habPos +
                  new Vector3(
                    UnityEngine.Random.Range(habTransf.localScale.x / 2f, -habTransf.localScale.x / 2f), 0,
                    UnityEngine.Random.Range(habTransf.localScale.z / 2f, -habTransf.localScale.z / 2f));
    TargetPoint.y = Terrain.activeTerrain.SampleHeight(TargetPoint);

    TargetPoint.y -= 0.1f;

    // Capturing the current rotation and resetting RotationTime makes CalculateMovement turn
    // toward the new direction over the next second.
    FromRotation = transform.localRotation;

    MoveDirection = (TargetPoint - CurrentPoint).normalized;

    ToRotation = Quaternion.LookRotation(MoveDirection);

    RotationTime = 0;
  }

  protected void SetAnimationState(String animState)
  {
    // Resetting every listed trigger first stops a trigger that was set earlier but not yet
    // consumed from firing after this one.
    foreach (var state in AnimationStates)
    {
      AnimatorContr.ResetTrigger(state);
    }

    AnimatorContr.SetTrigger(animState);
  }
}
