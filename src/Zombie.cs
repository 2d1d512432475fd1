/*
 * Runs a zombie's per-frame behaviour on top of Animal. Fear grows near a living player and, above
 * 1, turns into a chase and bites, but a player who is InHouse is never chased. A hit plays a Hit
 * animation and freezes movement, and leaving the chase clears Run, Attack and Hit alike. OnUpdate
 * reports nearness, updates fear, then chases, idles or wanders based on the squared distance to
 * the current target point. DamagePlayer times bites, and CalculateMovement moves the zombie over
 * the terrain.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using UnityEngine;

public class Zombie : Animal
{
    public float DamagePerSec;
    public float DamageAnimTime;
    private float _damageTimer;
    public string AttackSound;
    /// <summary>
    /// Squared, so 400 is 20 units. Hit lifts the live threshold to 20000, about 141 units, for one
    /// check.
    /// </summary>
    private readonly float _defaultDistanceToAttack = 400;

    /// <summary>
    /// Distance to TargetPoint, which is the player's position only while chasing.
    /// </summary>
    private float _sqrDistToPlayer;
    private bool _attackInProgress;
    private float _currentDistanceToAttack;

    private GameManager _gameManager;

    protected override void Init()
    {

        AnimationStates = new System.Collections.Generic.List<string>() { "Idle", "Walk", "Run", "Death", "Attack", "Hit"};
        SetAnimationState("Idle");
        CurrentIdleTime = 7;
        CurrentState = AnimalState.Idle;
        FearAmount = 0;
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
            // Within 8 units (64 squared), the zombie reports itself to the player each frame.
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

        // Fear above 1 starts the chase unless the player is in a house. Proximity alone gets fear
        // there after about one second within 10 units.
        var run = FearAmount > AffraidFearAmount && !Player.InHouse;
        _sqrDistToPlayer = (TargetPoint - CurrentPoint).sqrMagnitude;
        if (run)
        {
            if ( CurrentState != AnimalState.Run)
            {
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
            // Ending a chase also ends Attack and Hit, so a zombie that stops chasing returns to
            // idle with walk speed and a new wander point.
            if (CurrentState == AnimalState.Run || CurrentState == AnimalState.Attack || CurrentState == AnimalState.Hit)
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
            // The threshold widened by Hit is used for this one check and then reset to 20 units.
            _currentDistanceToAttack = _defaultDistanceToAttack;

            if (run)
            {
                UpdateTargetPoint();

                // While more than about 2.83 units away and not mid-bite, the zombie advances and
                // keeps the bite timer full; otherwise it bites.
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
                // attack have canceled if zombie was or still attacking
                if (CurrentState == AnimalState.Walk)
                {
                    // In range but not chasing, a walking zombie stops and idles.
                    SetAnimationState("Idle");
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
            // Beyond the threshold, an idle zombie counts down 7 seconds before wandering; other
            // states keep moving.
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
        // At 10, fear starts a chase at once. Outside 10 units of a living player, it takes about
        // 9 seconds to decay back to 1.
        FearAmount = FearAmount + 10;
        _currentDistanceToAttack = 20000;


        // A dead zombie keeps its death animation instead of switching to Hit.
        if (IsDead == false)
        {
            SetAnimationState("Hit");
            // Hit freezes movement in CalculateMovement; only a bite, a change of state to run or
            // the end of the chase ends it.
            CurrentState = AnimalState.Hit;
        }
    }

    protected override void UpdateTargetPoint()
    {
        // Aims at the player's terrain height minus 0.1 and restarts the one-second turn. A dead
        // or InHouse player, or low fear, falls back to Animal's choice.
        if (Player.Health > 0 && FearAmount > AffraidFearAmount && !Player.InHouse)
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
        if (Player == null)
        {
            // Without a player, the zombie is moved to the local origin.
            transform.localPosition = Vector3.zero;
            return;
        }

        if (Player.Health > 0)
        {
            var distanceToZombie = CachedTransform.localPosition - Player.transform.localPosition;
            if (distanceToZombie.sqrMagnitude < 100f)
            {
                // Fear rises and falls at 1 per second. The checks come before each change, so
                // fear can end slightly past 2 or below 0.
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
        if (CurrentState == AnimalState.Hit)
        {
            return;
        }

        if (RotationTime < 1f)
        {
            // RotationTime is the Lerp factor, so a turn takes one second.
            CachedTransform.localRotation = Quaternion.Lerp(FromRotation, ToRotation, RotationTime);
            RotationTime = RotationTime + Time.deltaTime;
        }

        CurrentPoint = CurrentPoint + (MoveDirection * MoveSpeed * Time.deltaTime);
        CurrentPoint.y = Terrain.activeTerrain.SampleHeight(CurrentPoint) + AnimalHeight;

        CachedTransform.localPosition = CurrentPoint;
    }

    protected override void SetDeadReward(Collider colliderObj)
    {
        var lootBox = colliderObj.gameObject.AddComponent<InventoryBox>();
        lootBox.MaxSlots = 8;

        lootBox.InitialItems = new System.Collections.Generic.Dictionary<string, int>();
        lootBox.InitialItems["Leather"] = Random.Range(3, 6);
        // Integer Random.Range excludes the top, giving 3–5 Leather and always 1 Mystical crystal.
        lootBox.InitialItems["Mystical crystal"] = Random.Range(1, 2);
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

        // Once the countdown has started, the bite counts as in progress, so OnUpdate keeps biting
        // even if the player steps back.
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

            // The bite deals damage only if the target point is still within about 2.83 units when
            // the timer runs out.
            if (_sqrDistToPlayer < 8)
            {
                Player.MakeDamage(DamagePerSec);               
            }

            _attackInProgress = false;
        }
    }
}
