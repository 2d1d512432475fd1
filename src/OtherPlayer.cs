/*
 * Drives a hostile stranger that chases the player's target and shoots or strikes it. Once the
 * player dies, it dances, walks to a home point and removes itself. Init must run first to supply
 * the GameManager, player and home transform. Update picks Run, Attack, Dance or Walk from the
 * target's tag and distance, and Attack feeds DamagePlayer's timer. Hit lowers Health, pauses
 * Update through the Hit state and, at zero, turns a child BoxCollider into a loot box.
 * SetAnimationState records CurrentState and fires the Animator trigger together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Enemies;
using UnityEngine;
using Random = UnityEngine.Random;

public class OtherPlayer : Hunter
{
    /// <summary>
    /// Hit subtracts damage from this value; zero or below kills the stranger.
    /// </summary>
    public float Health;
    public float DamagePerSec;
    public float HandDamagePerSec;
    public float DamageAnimTime;
    public int ProbabilityAttack;

    public Animator Animator;
    public AudioSource AudioSoure;
    public AudioClip AttackSound;
    public AudioClip HitSound;
    public AudioClip HandHitSound;
    public AudioClip DeadSound;
    public BoxCollider DeadCollider;

    public AnimalState CurrentState { get; private set; }

    private GameManager _gameManager;
    private PlayerViewController _player;
    private Transform _homeTarget;
    /// <summary>
    /// Set once the stranger first switches to Idle on reaching the player, so Attack does not
    /// restart the idle pose every frame. Walk and Run clear it.
    /// </summary>
    private bool _attackInProgress;
    /// <summary>
    /// Seconds until the next shot or blow. Walk and Run reset it to 0.5, and DamagePlayer resets
    /// it to DamageAnimTime.
    /// </summary>
    private float _damageTimer;

    private Coroutine _damagePlayerCor;
    private Coroutine _damageHunterCor;

    public float sleepVelocity = 3f;

    private List<string> AnimationStates = new List<string>() { "PistolIdle", "PistolWalk", "PistolRun", "Dying", "PistolShooting", "PistolHit" };
    private float _startWaitAttack = 0.5f;
    /// <summary>
    /// Compared with squared distances, so blows and hand animations apply within about 2.83 units,
    /// the square root of 8.
    /// </summary>
    private float _handAttackDistance = 8f;

    private bool _finishDance;

    public void Init(GameManager gameManager, PlayerViewController player, Transform homeTarget)
    {
        _gameManager = gameManager;
        _player = player;
        _homeTarget = homeTarget;
        VisibleNameLocalization = Localization.Get("stranger");

        // Update runs toward a target tagged PlayerTarget and attacks it.
        target = _player.ZombieTarget;
    }

    public override Vector3 GetFeetPosition()
    {
        return tr.position;
    }

    protected void Update()
    {
        // Dead freezes the stranger for good; Hit freezes it only until the delayed Idle started
        // in Hit restores a state.
        if (CurrentState == AnimalState.Dead || CurrentState == AnimalState.Hit)
        {
            return;
        }

        Vector3 newVelocity;
        {
            if (canMove)
            {
                Vector3 dir = CalculateVelocity(GetFeetPosition());

                dir.y = 0;
                RotateTowards(targetDirection);

                // After the player dies, the stranger heads home at speed 1.5. canMove stays false
                // until FinishDance is called, so this frame picks Dance and later frames stand
                // still.
                if (_gameManager.Player.IsDead == true)
                {
                    speed = 1.5f;
                    target = _homeTarget;
                    canMove = _finishDance;
                }

                float sqrMagnitude = Mathf.Abs((target.position - tr.position).sqrMagnitude);
                // Far from the target, it runs at the player or, when heading home, walks or
                // dances. Within reach, it attacks the player or, at home, destroys itself.
                if (sqrMagnitude > endReachedDistance )
                {
                    if (target.tag == "PlayerTarget")
                    {
                        Run();
                    }

                    if (target.tag == "OtherPlayerHome")
                    {
                        if (_finishDance)
                        {
                            Walk();
                        }
                        else
                        {
                            Dance();
                        }                        
                    }
                }
                else
                {
                    dir = Vector3.zero;
                    if (target.tag == "PlayerTarget")
                    {
                        Attack();
                    }

                    if (target.tag == "OtherPlayerHome")
                    {
                        Destroy(this.gameObject);
                    }
                }

                if (controller != null)
                {
                    controller.SimpleMove(dir);
                    newVelocity = controller.velocity;
                }
                else
                {
                    newVelocity = Vector3.zero;
                }
            }
            else
            {
                newVelocity = Vector3.zero;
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
        _damageTimer = _startWaitAttack;

        if (CurrentState != AnimalState.Walk)
        {
            SetAnimationState(AnimalState.Walk);
        }
    }

    private void Run()
    {
        _attackInProgress = false;
        _damageTimer = _startWaitAttack;

        if (CurrentState != AnimalState.Run)
        {
            SetAnimationState(AnimalState.Run);
        }
    }

    private void Dance()
    {
        if (CurrentState != AnimalState.Dance)
        {
            SetAnimationState(AnimalState.Dance);
        }
    }

    /// <summary>
    /// Restores canMove so the homeward walk can start after the player's death.
    /// </summary>
    public void FinishDance()
    {
        canMove = true;
        _finishDance = true;
    }

    private void Attack()
    {
        if (_gameManager == null || _gameManager.Player == null)
        {
            return;
        }

        // Switches to the idle pose once on arrival. Later frames skip this because
        // _attackInProgress stays set until Walk or Run.
        if (CurrentState != AnimalState.Idle && _attackInProgress == false)
        {
            CurrentState = AnimalState.Idle;
            SetAnimationState(CurrentState);
            _attackInProgress = true;
        }

        DamagePlayer();
    }

    private void DamagePlayer()
    {
        _damageTimer -= Time.deltaTime;
        if (_damageTimer <= 0)
        {
            bool canDamage = true;

            RaycastHit hit;
            // A wall, door or home floor straight ahead within endReachedDistance blocks pistol
            // damage, but not a hand blow.
            if (Physics.Raycast(transform.position, transform.forward, out hit, endReachedDistance))
            {
                if (hit.collider.gameObject.tag == "HomeFloor" || hit.collider.gameObject.tag == "Wall" || hit.collider.gameObject.tag == "Door")
                {
                    canDamage = false;
                }
            }

            // Every shot or blow re-arms the timer, whether it lands or is blocked, so attacks
            // come once per DamageAnimTime.
            _damageTimer = DamageAnimTime;

            CurrentState = AnimalState.Attack;
            SetAnimationState(CurrentState);

            float sqrMagnitude = Mathf.Abs((target.position - tr.position).sqrMagnitude);
            // Hand blows always deal HandDamagePerSec. A pistol shot hits only if
            // Random.Range(0,100) falls under ProbabilityAttack, so a value of 30 gives a
            // 30-in-100 chance.
            if (sqrMagnitude < _handAttackDistance)
            {
                _gameManager.Player.MakeDamage(HandDamagePerSec);

                _gameManager.SoundManager.PlaySound(HandHitSound.name, AudioSoure);
            }
            else
            {
                if (Random.Range(0, 100) < ProbabilityAttack && canDamage)
                {
                    _gameManager.Player.MakeDamage(DamagePerSec);
                }


                _gameManager.SoundManager.PlaySound(AttackSound.name, AudioSoure);
            }
        }
    }

    public override void Hit(float damage, Vector3? hitPosition = null)
    {
        // The blood splat is spawned before the Dead check, so a corpse still bleeds when hit.
        base.Hit(damage, hitPosition);

        if (CurrentState == AnimalState.Dead)
        {
            return;
        }

        Health = Health - damage;
        if (Health <= 0)
        {
            if (CurrentState != AnimalState.Dead)
            {
                // Turns off the CharacterController and enables DeadCollider. The first
                // BoxCollider found on this object or its children receives the loot.
                this.controller.enabled = false;
                this.DeadCollider.enabled = true;

                var boxCollider = GetComponentInChildren<BoxCollider>();
                if (boxCollider != null)
                {
                    SetDeadReward(boxCollider);
                }

                CurrentState = AnimalState.Dead;
                SetAnimationState(AnimalState.Dead);

                _gameManager.SoundManager.PlaySound(DeadSound.name, AudioSoure);
            }
        }
        else
        {
            if (CurrentState != AnimalState.Dead)
            {
                CurrentState = AnimalState.Hit;
                SetAnimationState(AnimalState.Hit);
                if (_damageHunterCor != null)
                {
                    StopCoroutine(_damageHunterCor);
                }
                // A new hit cancels the pending return to Idle, so the 0.4-second hit pause
                // restarts from the latest hit.
                _damageHunterCor = StartCoroutine(SetAnimationState(AnimalState.Idle, 0.4f));

                _gameManager.SoundManager.PlaySound(HitSound.name, AudioSoure);
            }
            else
            {
                if (_damageHunterCor != null)
                {
                    StopCoroutine(_damageHunterCor);
                }
            }
        }
    }

    private void SetDeadReward(Collider colliderObj)
    {
        var lootBox = colliderObj.gameObject.AddComponent<InventoryBox>();
        // Unity's integer Random.Range excludes the upper bound, giving 3–5 Leather, 1–2 ColtAmmo
        // and 2–3 Mp44Ammo.
        lootBox.MaxSlots = 8;

        lootBox.InitialItems = new System.Collections.Generic.Dictionary<string, int>();
        lootBox.InitialItems["Leather"] = Random.Range(3, 6);
        lootBox.InitialItems["ColtAmmo"] = Random.Range(1, 3);
        lootBox.InitialItems["Mp44Ammo"] = Random.Range(2, 4);
        lootBox.Name = Localization.Get("stranger");
        lootBox.Init(_gameManager);
        lootBox.Undestroyable = true;
    }

    protected void SetAnimationState(AnimalState state)
    {
        // CurrentState is set before the trigger fires, so callers need not set it themselves.
        CurrentState = state;

        switch (state)
        {
            case AnimalState.Walk:
                Animator.SetTrigger("PistolWalk");
                break;

            case AnimalState.Run:
                Animator.SetTrigger("PistolRun");
                break;

            case AnimalState.Attack:
                // Chooses hand or pistol triggers with the same squared-distance test against 8
                // that DamagePlayer uses.
                if (Mathf.Abs((target.position - tr.position).sqrMagnitude) < _handAttackDistance)
                {
                    Animator.SetTrigger("HandAttack");
                }
                else
                {
                    Animator.SetTrigger("PistolShooting");
                }
                break;

            case AnimalState.Idle:
                if (Mathf.Abs((target.position - tr.position).sqrMagnitude) < _handAttackDistance)
                {
                    Animator.SetTrigger("HandIdle");
                }
                else
                {
                    Animator.SetTrigger("PistolIdle");
                }
                break;

            case AnimalState.Dead:
                Animator.SetTrigger("Dying");
                break;

            case AnimalState.Hit:
                Animator.SetTrigger("PistolHit");
                break;
            
            case AnimalState.Dance:
                // Range(0, 2) yields 0 or 1, so the trigger is Dance0 or Dance1.
                Animator.SetTrigger("Dance" + UnityEngine.Random.Range(0, 2));
                break;
        }
    }

    
    public IEnumerator SetAnimationState(AnimalState state, float delay)
    {
        yield return new WaitForSeconds(delay);

        // A delayed change never revives a dead stranger unless the requested state is itself
        // Dead.
        if (CurrentState != AnimalState.Dead || state == AnimalState.Dead)
        {
            SetAnimationState(state);
        }
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // A Tripwire collider must carry a TripwireController, whose ExploseHunter receives the
        // game manager and this stranger.
        if (hit.collider.gameObject.tag == "Tripwire")
        {
            var tripwireController = hit.collider.gameObject.GetComponent<TripwireController>();
            tripwireController.ExploseHunter(_gameManager, this);
        }
    }
}
