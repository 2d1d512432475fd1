/*
 * A zombie enemy built on the Hunter pathing base. Each frame, Update moves it toward its target.
 * Once it has stopped near that target, it bites a living player, feeds on a dead one, or removes
 * itself at a target tagged "ZombieHouse". Hit lowers Health and plays a short hit reaction, or at
 * zero kills the hunter and turns a collider object into a loot box. CurrentState gates all of
 * this, and the Dead and Hit states suspend Update. InHomeAction lets ZombieHuntersController drop
 * the hunter from its list before it is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Models.Enemies;
using Assets.Scripts.Models;
using Assets.Scripts.Controllers;
using UnityEngine;

public class ZombieHunter : Assets.Scripts.Models.Enemies.Hunter
{
    public float Health;
    public float DamagePerSec;

    public float DamageAnimTime;

    public AudioClip AttackSound;
    public AudioClip DeadkSound;
    public AudioClip WalkSound;
    public AudioClip EatSound;

    public Animator Animator;
    public AudioSource AudioSoure;
    public BoxCollider DeadCollider;

    public Action<ZombieHunter> InHomeAction;
    public AnimalState CurrentState { get; private set; }

    private GameManager _gameManager;

    /// <summary>
    /// Delay before the first bite after reaching the player. It is restored whenever the hunter
    /// walks again.
    /// </summary>
    private float _startWaitAttack = 0.5f;
    private bool _attackInProgress;
    private float _damageTimer;
    private Coroutine _damagePlayerCor;
    private float _idleSoundLength = 5f;
    /// <summary>
    /// Countdown to the next walk or eat sound, shared by Walk and Feed.
    /// </summary>
    private float _idleSoundDelay;

    private Coroutine _damageHunterCor;

    private List<string> AnimationStates = new List<string>() {"Idle", "Walk", "Run", "Death", "Attack", "Hit"};

    /// <summary>
    /// Speeds at or below this count as stopped. Comparisons use squares, so 0.4 is compared as
    /// 0.16.
    /// </summary>
    public float sleepVelocity = 0.4f;

    protected override void Start()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // The hunter starts by chasing the player's ZombieTarget until something assigns another
        // target.
        target = GameObject.FindWithTag("Player").GetComponent<PlayerViewController>().ZombieTarget;
        VisibleNameLocalization = Localization.Get("zombie_hunter");

        _damageTimer = _startWaitAttack;
        // The death collider stays off until Hit kills the hunter.
        DeadCollider.enabled = false;

        SetAnimationState(AnimalState.Walk);

        base.Start();
    }

    public void SetTarget(Transform newTarget)
    {
        this.target = newTarget;
    }

    /// <summary>
    /// Arrival is handled in Update by distance and target tag instead.
    /// </summary>
    public override void OnTargetReached()
    {
        
    }

    /// <summary>
    /// Adds an 8-slot InventoryBox to the given collider's object. It holds 3 to 5 Leather,
    /// crystals, and 1 or 2 rounds of either Colt or Carbine ammo, chosen 50/50; integer
    /// Random.Range excludes its upper bound. Undestroyable is set after Init.
    /// </summary>
    private void SetDeadReward(Collider colliderObj)
    {
        var inventory = colliderObj.gameObject.AddComponent<InventoryBox>();
        inventory.MaxSlots = 8;
        inventory.InitialItems = new Dictionary<string, int>();
        inventory.InitialItems["Leather"] = UnityEngine.Random.Range(3, 6);
        inventory.InitialItems["Mystical crystal"] = UnityEngine.Random.Range(1, 2);
        if(UnityEngine.Random.Range(0,2) == 0)
        {
            inventory.InitialItems["ColtAmmo"] = UnityEngine.Random.Range(1, 3);
        }
        else
        {
            inventory.InitialItems["CarbineAmmo"] = UnityEngine.Random.Range(1, 3);
        }
        inventory.Name = Localization.Get("zombie_hunter");
        inventory.Init(_gameManager);
        inventory.Undestroyable = true;
    }

    public override Vector3 GetFeetPosition()
    {
        return tr.position;
    }

    protected void Update()
    {
        // The Dead and Hit states freeze movement and decisions, so neither the death nor the hit
        // reaction is overwritten. The delayed SetAnimationState later returns a hit hunter to
        // Idle.
        if (CurrentState == AnimalState.Dead || CurrentState == AnimalState.Hit) { return; }

        Vector3 velocity;
        if (canMove)
        {
            Vector3 deltaPosition = CalculateVelocity(GetFeetPosition());
            RotateTowards(targetDirection);

            {
                // Movement is horizontal only. Steps slower than sleepVelocity are zeroed, so the
                // velocity measured below reads as stopped.
                deltaPosition.y = 0;
                if (deltaPosition.sqrMagnitude > sleepVelocity * sleepVelocity)
                {
                }
                else
                {
                    deltaPosition = Vector3.zero;
                }
            }

            
            if (controller != null)
            {
                // SimpleMove takes a per-second speed and applies gravity itself. The controller's
                // resulting velocity drives the checks below.
                controller.SimpleMove(deltaPosition);
                velocity = controller.velocity;
            }
            else
            {
                velocity = Vector3.zero;
            }
        }
        else
        {
            velocity = Vector3.zero;
        }

        var localVelocity = tr.InverseTransformDirection(velocity);
        localVelocity.y = 0;


        // While the player is in the house, a hunter aimed at the player stands idle with movement
        // off. The else branch turns movement back on in the first frame after the player leaves
        // or the target changes.
        if (_gameManager != null && _gameManager.Player != null && _gameManager.Player.InHouse && target.tag == "PlayerTarget")
        {
            canMove = false;
            Idle();
        }
        else
        {
            canMove = true;

            if (velocity.sqrMagnitude <= sleepVelocity * sleepVelocity)
            {
                // A squared distance under 8 means the hunter is within about 2.83 units.
                var distance = (target.position - transform.position).sqrMagnitude;
                    
                if (distance < 8)
                {
                    if (target.tag == "PlayerTarget")
                    {
                        if (_gameManager.Player.IsDead)
                        {
                            Feed();
                        }
                        else
                        {
                            Attack();
                        }
                    }
                    else if (target.tag == "ZombieHouse")
                    {
                        if(InHomeAction != null)
                        {
                            // The spawner is told first, so it drops this hunter from its list
                            // before the object is destroyed.
                            InHomeAction.Invoke(this);
                        }

                        Destroy(gameObject);
                    }
                    else
                    {
                        Idle();
                    }
                }
                else
                {
                    Walk();
                }
            }
            else
            {
                Walk();
            }

            
            
        }
    }

    private void Idle()
    {
        if (CurrentState != AnimalState.Idle)
        {
            CurrentState = AnimalState.Idle;
            SetAnimationState(CurrentState);
        }
    }

    private void Walk()
    {
        _attackInProgress = false;
        // Walking resets the attack, so each new approach waits the 0.5 seconds again before
        // biting.
        _damageTimer = _startWaitAttack;
        if (CurrentState != AnimalState.Walk)
        {
            SetAnimationState(AnimalState.Walk);
        }

        if(_idleSoundDelay <= 0)
        {
            // The next walk sound plays after a random 5 to 25 seconds.
            _idleSoundDelay = UnityEngine.Random.Range(_idleSoundLength, _idleSoundLength + 20f);
            _gameManager.SoundManager.PlaySound(WalkSound.name, AudioSoure, 0.5f);
        }
        _idleSoundDelay -= Time.deltaTime;
    }

    private void Attack()
    {
        if (_gameManager == null || _gameManager.Player == null) { return; }

        // On the first attack frame the hunter switches to Idle once and marks the attack as
        // started, so the Idle trigger is not resent every frame.
        if(CurrentState != AnimalState.Idle && !_attackInProgress)
        {
            CurrentState = AnimalState.Idle;
            SetAnimationState(CurrentState);
            _attackInProgress = true;
        }

        DamagePlayer();
    }

    private void Feed()
    {
        if (CurrentState != AnimalState.Feed)
        {
            CurrentState = AnimalState.Feed;
            SetAnimationState(CurrentState);
        }

        if (_idleSoundDelay <= 0)
        {
            _idleSoundDelay = UnityEngine.Random.Range(_idleSoundLength, _idleSoundLength + 10f);
            _gameManager.SoundManager.PlaySound(EatSound.name, AudioSoure, 1f);
        }
        _idleSoundDelay -= Time.deltaTime;
    }

    private void DamagePlayer()
    {
        // The timer counts down on each attack frame. The first bite lands after _startWaitAttack,
        // then one every DamageAnimTime seconds, each dealing DamagePerSec. With DamageAnimTime
        // 1.5 and DamagePerSec 10, the player loses 10 every 1.5 seconds.
        _damageTimer -= Time.deltaTime;

        if(_damageTimer <= 0)
        {
            _damageTimer = DamageAnimTime;
            _gameManager.Player.MakeDamage(DamagePerSec);
            CurrentState = AnimalState.Attack;
            SetAnimationState(CurrentState);
            _gameManager.SoundManager.PlaySound(AttackSound.name, AudioSoure, 1f);
        }
    }

    public override void Hit(float damage, Vector3? hitPosition = null)
    {
        // Base hit handling runs before the dead check, so it still runs for a dead hunter; only
        // the health and state logic below is skipped.
        base.Hit(damage, hitPosition);
        if (CurrentState == AnimalState.Dead) { return; }

        Health -= damage;

        if(Health <= 0)
        {
            if (CurrentState != AnimalState.Dead)
            {
                // Disabling the CharacterController stops movement and its collisions, and
                // DeadCollider becomes the body's collider.
                controller.enabled = false;
                DeadCollider.enabled = true;
                // GetComponentInChildren also searches this object itself, so the loot box can
                // land on a BoxCollider on the root.
                var child = GetComponentInChildren<BoxCollider>();
                if(child != null)
                {
                    SetDeadReward(child);
                }
                CurrentState = AnimalState.Dead;
                SetAnimationState(AnimalState.Dead);
                _gameManager.SoundManager.PlaySound(DeadkSound.name, AudioSoure, 1f);
                
            }
        }
        else
        {
            if (CurrentState != AnimalState.Dead)
            {
                CurrentState = AnimalState.Hit;
                SetAnimationState(AnimalState.Hit);

                // Restarting the return-to-Idle coroutine means rapid hits extend the hit reaction
                // until 0.5 seconds after the last hit.
                if (_damageHunterCor != null)
                {
                    StopCoroutine(_damageHunterCor);
                }
                _damageHunterCor = StartCoroutine(SetAnimationState(AnimalState.Idle, 0.5f));
            }
            else
            {
                if (_damageHunterCor != null) { StopCoroutine(_damageHunterCor); }
            }
        }
        
    }

    /// <summary>
    /// Sets the state and fires its trigger. States without a case only change CurrentState.
    /// </summary>
    protected void SetAnimationState(AnimalState state)
    {
        CurrentState = state;
        switch (state)
        {
            case AnimalState.Walk:
                Animator.SetTrigger("Walk");
                break;

            case AnimalState.Attack:
                Animator.SetTrigger("Attack");
                break;

            case AnimalState.Idle:
                Animator.SetTrigger("Idle");
                break;

            case AnimalState.Dead:
                Animator.SetTrigger("Death");
                break;

            case AnimalState.Hit:
                Animator.SetTrigger("Hit");
                break;

            case AnimalState.Feed:
                Animator.SetTrigger("Feed");
                break;
        }
    }

    /// <summary>
    /// Waits delay seconds, then applies the state unless the hunter died in the meantime.
    /// </summary>
    public IEnumerator SetAnimationState(AnimalState state, float delay)
    {
        yield return new WaitForSeconds(delay);

        //lock dead animation
        if (CurrentState != AnimalState.Dead || state == AnimalState.Dead)
        {
            SetAnimationState(state);
        }
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.collider.gameObject.tag == "Tripwire")
        {
            // Touching a tripwire sets it off against this hunter.
            hit.collider.gameObject.GetComponent<TripwireController>().ExploseHunter(_gameManager, this);
        }
    }
}
