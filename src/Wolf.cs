/*
 * Runs a wolf's per-frame behaviour on top of Animal. Fear rises while a living player is within
 * 10 units and, once above 1, turns the wolf into a chaser that runs at the player and bites.
 * OnUpdate reports nearness to the player, updates fear, then chooses between chasing, idling with
 * a possible howl, and wandering, based on the squared distance to the current target point.
 * UpdateTargetPoint aims at the player while chasing and defers to Animal otherwise.
 * CalculateMovement moves the wolf over the terrain, and DamagePlayer times bites with
 * _damageTimer.
 */
using System;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using UnityEngine;
using Random = UnityEngine.Random;

public class Wolf : Animal
{
    public float DamagePerSec;
    public float DamageAnimTime;
    private float _damageTimer;
    public string AttackSound;
    /// <summary>
    /// A squared distance, so 400 means 20 units. Hit raises the live threshold to 20000, about 141
    /// units, for one check.
    /// </summary>
    private readonly float _defaultDistanceToAttack = 400;
    private string _howlSound = "wolf_howling";

    /// <summary>
    /// Squared distance to TargetPoint rather than to the player; the two match only while the
    /// target is aimed at the player.
    /// </summary>
    private float _sqrDistToPlayer;
    private bool _attackInProgress;
    private float _currentDistanceToAttack;

    private GameManager _gameManager;

    protected override void Init()
    {

        AnimationStates = new System.Collections.Generic.List<string>() { "Idle", "Walk", "Run", "Death", "Attack", "Howl"};
        SetAnimationState("Idle");
        CurrentIdleTime = 7;
        CurrentState = AnimalState.Idle;
        FearAmount = 0;
        // Fear above 1 means chase. Proximity alone lifts fear to about 2, and Hit adds 10.
        AffraidFearAmount = 1;
        MaxFearAmount = 2;
        _currentDistanceToAttack = _defaultDistanceToAttack;
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    protected override void OnUpdate()
    {
        if (IsDead == false && Player != null)
        {

            UpdateSqrDistanceToPlayer();
            // 64 is 8 units squared, so wolves within 8 units are reported to the player each
            // frame.
            if (SqrDistanceToPlayer < 64f)
            {
                Player.UpdateNearAnimal(SqrDistanceToPlayer, this);
            }

        }

        // Runs also without a player, whose absence then ends the frame.
        CalculateFearAmount();
        if (Player == null)
        {
            return;
        }

        // After about one second within 10 units of a living player, fear passes 1 and the wolf
        // chases.
        var run = FearAmount > AffraidFearAmount;
        _sqrDistToPlayer = (TargetPoint - CurrentPoint).sqrMagnitude;
        if (run)
        {
            if (CurrentState != AnimalState.Run)
            {
                // The switch to Run waits until the wolf is more than about 2.83 units from its
                // target point.
                if (_sqrDistToPlayer > 8f)
                {
                    UpdateTargetPoint();
                    CurrentState = AnimalState.Run;
                    MoveSpeed = RunSpeed;
                    SetAnimationState("Run");
                }
            }
        }
        else
        {
            // When fear drops, the chase ends at once: walk speed, a fresh 7-second idle and a new
            // wander point.
            if (CurrentState == AnimalState.Run)
            {
                CurrentState = AnimalState.Idle;
                MoveSpeed = WalkSpeed;
                CurrentIdleTime = 7;
                SetAnimationState("Idle");

                UpdateTargetPoint();
                CachedTransform.localRotation = ToRotation;
            }
        }

        if (_sqrDistToPlayer < _currentDistanceToAttack)
        {
            // The widened threshold from Hit lasts for this one passing check only.
            _currentDistanceToAttack = _defaultDistanceToAttack;

            if (run)
            {
                UpdateTargetPoint();

                // Outside biting range and between bites, the wolf moves and keeps the bite timer
                // full, so the first bite lands DamageAnimTime after it reaches the player.
                if (_sqrDistToPlayer > 8f && _attackInProgress == false)
                {
                    CalculateMovement();
                    _damageTimer = DamageAnimTime;
                }
                else
                {
                    DamagePlayer();
                }

                CachedTransform.localRotation = ToRotation;
            }
            else
            {
                // attack have canceled if wolf was or still attacking
                if (CurrentState == AnimalState.Walk)
                {
                    if (_gameManager.Player.MainHud.WorldController != null)
                    {
                        // Howling is possible only when the world cycle time is above 2400 or
                        // below 100. A roll of 0–99 under 40 plays the howl sound, and since that
                        // roll is also under 50, the Howl animation plays with it.
                        if (_gameManager.Player.MainHud.WorldController._currentCycleTime > 2400 || _gameManager.Player.MainHud.WorldController._currentCycleTime < 100)
                        {
                            int result = Random.Range(0, 100);
                            if (result < 40)
                            {
                                _gameManager.SoundManager.PlaySound(_howlSound, AudioSoure, 1f);
                                SetAnimationState(result < 50 ? "Howl" : "Idle");
                            }
                            else
                            {
                                SetAnimationState("Idle");                            
                            }
                        }
                        else
                        {
                            SetAnimationState("Idle");
                        }
                    }
                    else
                    {
                        SetAnimationState("Idle");
                    }

                    CurrentState = AnimalState.Idle;
                }
                else
                {
                    if (CurrentState == AnimalState.Idle)
                    {
                        if (CurrentIdleTime > 0)
                        {
                            CurrentIdleTime -= Time.deltaTime;
                        }
                        else
                        {
                            UpdateTargetPoint();
                            CurrentIdleTime = 7;
                            SetAnimationState("Walk");
                            CurrentState = AnimalState.Walk;
                        }
                    }
                }
            }

        }
        else
        {
            // Outside the threshold, an idle wolf waits 7 seconds and then wanders; walking or
            // running wolves keep moving.
            if (CurrentState == AnimalState.Idle)
            {
                if (CurrentIdleTime > 0)
                {
                    CurrentIdleTime -= Time.deltaTime;
                }
                else
                {
                    UpdateTargetPoint();
                    CurrentIdleTime = 7;
                    SetAnimationState("Walk");
                    CurrentState = AnimalState.Walk;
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
        FearAmount = FearAmount + 10;
        // A hit drives fear to 10, well past 1, so the wolf chases at once. It also lets the next
        // target-distance check pass at up to about 141 units.
        _currentDistanceToAttack = 20000;
    }

    protected override void UpdateTargetPoint()
    {
        // Aims at the player's ground position, sampled from the active terrain and lowered by
        // 0.1, and restarts the one-second turn from the current rotation.
        if (Player.Health > 0 && FearAmount > AffraidFearAmount)
        {
            var playerPos = Player.transform.localPosition;
            TargetPoint = new Vector3(playerPos.x, 0, playerPos.z);
            TargetPoint.y = Terrain.activeTerrain.SampleHeight(TargetPoint);
            TargetPoint.y -= 0.1f;

            FromRotation = transform.localRotation;
            MoveDirection = (TargetPoint - CurrentPoint).normalized;
            Quaternion.LookRotation(MoveDirection);
            ToRotation = Quaternion.LookRotation(MoveDirection);
            RotationTime = 0;
        }
        else
        {
            base.UpdateTargetPoint();
        }
    }

    private void CalculateFearAmount()
    {
        // Without a player, the wolf is parked at the local origin.
        if (Player == null)
        {
            transform.localPosition = Vector3.zero;
            return;
        }

        if (Player.Health > 0)
        {
            var distanceToWolf = CachedTransform.localPosition - Player.transform.localPosition;
            if (distanceToWolf.sqrMagnitude < 100f)
            {
                // The cap is checked before adding, so fear can end slightly above MaxFearAmount;
                // likewise, the decay can dip just below 0.
                if (FearAmount < MaxFearAmount)
                {
                    FearAmount = FearAmount + 1 * Time.deltaTime;
                }
                
            }
            else
            {
                if (FearAmount > 0)
                {
                    FearAmount = FearAmount - 1 * Time.deltaTime;
                }
            }
        }
        else
        {
            if (FearAmount > 0)
            {
                FearAmount = FearAmount - 1 * Time.deltaTime;
            }
        }
    }

    private void CalculateMovement()
    {
        // RotationTime doubles as the Lerp factor, so the turn takes one second.
        if (RotationTime < 1f)
        {
            CachedTransform.localRotation = Quaternion.Lerp(FromRotation, ToRotation, RotationTime);
            RotationTime = RotationTime + Time.deltaTime;
        }

        CurrentPoint = CurrentPoint + (MoveDirection * MoveSpeed * Time.deltaTime);
        // Height is reset to the terrain under the new point plus AnimalHeight, so only the
        // horizontal part of MoveDirection moves the wolf.
        CurrentPoint.y = Terrain.activeTerrain.SampleHeight(CurrentPoint) + AnimalHeight;

        CachedTransform.localPosition = CurrentPoint;
    }

    protected override void SetDeadReward(Collider colliderObj)
    {
        var lootBox = colliderObj.gameObject.AddComponent<InventoryBox>();
        lootBox.MaxSlots = 8;

        lootBox.InitialItems = new System.Collections.Generic.Dictionary<string, int>();
        // Integer ranges exclude the top, so Meat is always 4, Cloth is 10–11 and Jir is 6–13.
        lootBox.InitialItems["Meat"] = Random.Range(4, 5);
        lootBox.InitialItems["Cloth"] = Random.Range(10, 12);
        lootBox.InitialItems["Jir"] = Random.Range(6, 14);
        lootBox.Name = AnimalName;
        lootBox.Init(Player.GameManager);
        lootBox.Undestroyable = true;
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

        // Once the timer has begun counting down, the bite is marked in progress. OnUpdate then
        // keeps calling this method until the bite finishes, even if the player backs off.
        if (_damageTimer < DamageAnimTime - 0.005f)
        {
            _attackInProgress = true;
        }

        _damageTimer -= Time.deltaTime;
        if (_damageTimer <= 0)
        {
            _damageTimer = DamageAnimTime;

            if (string.IsNullOrEmpty(AttackSound) == false)
            {
                _gameManager.SoundManager.PlaySound(AttackSound);
            }

            // Damage lands only if the target point is still within about 2.83 units when the
            // timer expires; the sound plays regardless.
            if (_sqrDistToPlayer < 8)
            {
                Player.MakeDamage(DamagePerSec);               
            }

            _attackInProgress = false;
        }
    }
}
