/*
 * Runs the local first-person player: Init builds the inventory, HUD panels and multiplayer
 * controller, and sets _initialized last so OnUpdate does nothing until everything exists. Each
 * frame OnUpdate sends the player's pose for multiplayer and stops early while dead or asleep.
 * Otherwise it wears down energy, hunger, thirst and oxygen, then polls keyboard input, the
 * hold-to-grab use button, the throttled interaction label and construction placement. HUD button
 * handlers act on the item in the active quickslot and pick each weapon path by comparing the
 * item's Name string. World interaction casts rays from the centre of the screen. The three
 * ...Received callbacks pass remote pose, animation and action updates to one
 * OpponentViewController per other participant.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.CraftResources;
using Assets.Scripts.Controllers.World;
using Assets.Scripts.Models.MapConstructions;
using Assets.Scripts.Multiplayer;
using Assets.Scripts.UI.HUD;
using Assets.Scripts.UI.InventoryControllers;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Weapon;
using Assets.Scripts.Models.Items.ItemEffects;
using Assets.Scripts.Models.Items.Recipes.Rugs;
using Assets.Scripts.Models.Interactive;
using Assets.Scripts.Models.MultiplayerWorld;
using Assets.Scripts.Controllers.Mechanics;
using Assets.Scripts.Controllers.PlayerActions;

namespace Assets.Scripts.Models
{
    /// <summary>
    /// Health, Energy, Hunger, Thirst, O2Level, Inventory, CurrentHandWeapon, ConstructionTemplate
    /// and CurrentGroundPlacementObject are not declared in this class, so they are inherited
    /// through Character.
    /// </summary>
    public class PlayerViewController : Character, MPUpdateListener
    {
        /// <summary>
        /// Seconds the use button must be held before CheckUseButton treats the press as a grab
        /// instead of a click. It is also the divisor for the HUD fill, so holding for 0.5 s shows
        /// fillAmount 0.5.
        /// </summary>
        private const float UseButtonPressTreshold = 1.0f;

        #region Inspector Varibales
        /// <summary>
        /// OnMeleeAttack only lands a hit or mines when the target collider's bounds overlap this
        /// box. Init also reads the WeaponInteractionPoint component from it.
        /// </summary>
        public BoxCollider HandWeaponContactPoint;
        public FireWeaponController FireWeaponController;
        public GameObject OpponentPrefab;
        public GameObject DropObjectSpawnPlace;
        /// <summary>
        /// Parent for every in-hand prefab that UseItem instantiates, except the bow.
        /// </summary>
        public GameObject WeaponPlacer;
        /// <summary>
        /// Parent for the bow prefab. BowAttack plays BowPlacerAnimation on each shot.
        /// </summary>
        public GameObject BowPlacer;
        public Animation BowPlacerAnimation;
        public FishrodController FishrodController;
        public Animator HandsAnimator;
        public Transform ZombieTarget;
        public Transform GrenadeStartPosition;
        public GameObject GrenadePrefab;
        public GameObject RainObject;
        #endregion

        #region Properties

        public GameManager GameManager { get; private set; }


        public MultiplayerController LocalMultiplayerController { get; private set; }

        /// <summary>
        /// Skinny reference to FPs controller
        /// </summary>
        public FpsControls MoveController { get; private set; }
        
        public WeaponInteractionPoint WeaponInteractionPoint { get; private set; }

        #region UI
        /// <summary>
        /// PLayer inventory UI panel
        /// </summary>
        public InventoryPanel InventoryPanel { get; private set; }

        public InventoryPanel InventoryBoxPanel { get; private set; }

        public EquipmentPanel EquipmentPanel { get; private set; }

        public QuickslotsPanel QuickslotsPanel { get; private set; }

        public IBaseInteractive InteractivePanel { get; private set; }

        public PlayerMainHUD MainHud { get; private set; }

        #endregion
        public bool IsDead { get; private set; }

        public bool IsSleeping { get; private set; }

        public bool IsConstructionMode { get; private set; }

        public bool IsUnderWater { get; set; }

        public bool InHouse { get; set; }

        public bool AttackPlayed { get; set; }

        private KeyboardInputController _keyboardInputController;

        public bool BloodAnimationPlayed { get; set; }

        private Coroutine _bloodAnimationCoroutine;

        /// <summary>
        /// Added to the snapped Y of both the construction template and placed foundations, so the
        /// preview and the result stay at the same height. Init resets it to 0.
        /// </summary>
        public float ConstructionHeightMod;

        public AudioClip HurtSound;

        /// <summary>
        /// Object currently carried after a successful grab. While it is set, the next use click or
        /// grab only places it and clears the field.
        /// </summary>
        private IMoveable _currentMoveableObj;

        /// <summary>
        /// Seconds the use button has been held. It drives the HUD fill, and CheckUseButton resets
        /// it to 0 after each release.
        /// </summary>
        private float _useButtonPressTime;

        /// <summary>
        /// CheckConstructionTemplateUpdate reads this as the construction item being placed.
        /// Template tracking only runs while it holds a ConstructionItem.
        /// </summary>
        public ItemBase PrevSelectedItem;

        /// <summary>
        /// Holds at most one running hand action. AttackButtonClicked ignores clicks while it is
        /// set, and UpdatePlayerActions clears it once IsDone turns true.
        /// </summary>
        private BasePlayerAction _currentPlayerAction;

        /// <summary>
        /// Starts as default(DateTime), which is DateTime.MinValue, so the first Respawn call
        /// always passes the 120-second cooldown.
        /// </summary>
        private DateTime _lastRespawnTime;

        /// <summary>
        /// Countdown in seconds for the interaction-label raycast. Starting at 1 delays the first
        /// label update by about a second.
        /// </summary>
        private float _raycastTimer = 1f;

        /// <summary>
        /// Set only at the end of Init, so OnUpdate skips frames that arrive before setup has
        /// finished.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// How much seconds was player sleeping
        /// </summary>
        public double SleepTime { get; private set; }

        /// <summary>
        /// Set by UseButtonPressed from the HUD button state and read each frame by CheckUseButton.
        /// </summary>
        public bool IsUseButtonPressed { get; private set; }

        /// <summary>
        /// Only filled while AutoAimMode is on. It is set by UpdateNearAnimal and cleared by
        /// UpdateAutoAim.
        /// </summary>
        public Animal _nearAnimal;

        /// <summary>
        /// Filled by UpdateNearWorldItem and cleared by UpdateGetItem once the item moves out of
        /// range.
        /// </summary>
        public WorldItem _nearWorldItem;

        public bool AutoAimMode;

        private Camera _playerCamera;

        /// <summary>
        /// Loop condition for WeaponMachineAttack. It is updated on every press and release.
        /// </summary>
        private bool _attackButtonPressed;

        /// <summary>
        /// Handle of the running automatic-fire loop, so the next press or release can stop it.
        /// </summary>
        private Coroutine _machineAttackCoroutine;

        /// <summary>
        /// Cached by UseItem when the bow is equipped, and used by BowAttack.
        /// </summary>
        private BowController _bowController;

        /// <summary>
        /// Cached by UseItem when the crossbow is equipped, and used by CrossbowAttack for its
        /// Reloading state.
        /// </summary>
        private SmallCrossbowController _smallCrossbowController;

        /// <summary>
        /// Gates the ...Received handlers and GetMultiplayerController. The host sets it after
        /// sending the world; a client sets it in ReceiveWorldInformation.
        /// </summary>
        public bool MultiplayerReady { get; private set; }

        /// <summary>
        /// Maps each other participant's id to its opponent view. It stays null until
        /// SetupMultiplayerGame runs, and DoMultiplayerUpdate uses that null as its run-once guard.
        /// </summary>
        private Dictionary<string, OpponentViewController> _opponentScripts;

        public string MyParticipantId;
        #endregion

        /// <summary>
        /// The rain effect always begins hidden, whatever its state in the scene.
        /// </summary>
        private void Start()
        {
            RainObject.SetActive(false);
        }


        /// <summary>
        /// Order matters here. GameManager is stored first because base.Init and every later step
        /// use it. Inventory is created before the panels are given it. _initialized is set last.
        /// </summary>
        public override void Init(GameManager gameManager = null)
        {
            GameManager = gameManager;

            base.Init(GameManager);

            // The camera under the FpsControls camera pivot. WeaponAttack aims its ray with it,
            // and GrenadeAttack uses its forward direction for the throw.
            _playerCamera =
                gameObject.GetComponent<FpsControls>().CameraPivot.gameObject.GetComponent<Camera>();

            // A new multiplayer controller is built on every Init, and this player becomes its
            // update listener.
            LocalMultiplayerController = new MultiplayerController(GameManager);
            LocalMultiplayerController.UpdateListener = this;

            this.Inventory = new Inventory();
            this.Inventory.Init(this);

            //UI
            MainHud =
                GameManager.ResourcesManager.AddChild(
                    UIRoot.list[0].gameObject,
                    GameResourcesPaths.MainHudPrefab).GetComponent<PlayerMainHUD>();
            MainHud.Init(GameManager, this);

            // QuickslotsPanel is looked up inside the HUD prefab just added, so MainHud has to
            // exist before this line.
            QuickslotsPanel = MainHud.GetComponentInChildren<QuickslotsPanel>();
            QuickslotsPanel.Init(GameManager);
            QuickslotsPanel.SetInventory(Inventory);

            InventoryPanel =
                GameManager.DisplayManager.ShowView(GameResourcesPaths.InventoryPanelPrefab) as
                    InventoryPanel;
            InventoryPanel.Init(GameManager);
            InventoryPanel.SetInventory(Inventory);
            // ShowView creates the panel and shows it. Hiding it at once keeps it closed until the
            // player opens it.
            InventoryPanel.Hide();

            InventoryBoxPanel =
                GameManager.DisplayManager.ShowView(GameResourcesPaths.InventoryBoxPanelPrefab) as
                    InventoryPanel;
            InventoryBoxPanel.Init(GameManager);
            // No inventory is assigned here. UseButtonClicked sets the inventory of whichever box
            // the player opens.
            InventoryBoxPanel.Hide();

            EquipmentPanel =
                GameManager.DisplayManager.ShowView(GameResourcesPaths.EquipmentPanelPrefab) as
                    EquipmentPanel;
            EquipmentPanel.Init(GameManager);
            EquipmentPanel.Hide();

            MoveController = GetComponent<FpsControls>();

            WeaponInteractionPoint = HandWeaponContactPoint.GetComponent<WeaponInteractionPoint>();

            // IsConstructionMode still has its default false here, so this switches construction
            // mode off on every registered construction controller.
            EnableConstructionMode(IsConstructionMode);

            ConstructionHeightMod = 0f;

            FireWeaponController.Init(GameManager);

            // Runs the delayed first-run inventory hint. It yields before _initialized is set, so
            // the hint always starts after setup.
            StartCoroutine(DelayShowInventory());
            _initialized = true;
        }

        /// <summary>
        /// Only acts when the "FirstRun" preference flag is true. After 15 s it plays a sound and
        /// opens the inventory. The IsShowing check matters because ShowInventory toggles, and
        /// calling it on an open panel would close it.
        /// </summary>
        private IEnumerator DelayShowInventory()
        {
            if (!PlayerPrefbsManager.IsTrue("FirstRun"))
            {
                yield break;
            }
            yield return new WaitForSeconds(15);
            GameManager.SoundManager.PlaySound("write_diary", null, 0.8f);
            if (!InventoryPanel.IsShowing)
            {
                ShowInventory();
            }
        }

        /// <summary>
        /// Each equipped boots, vest, hat or pants item with an ItemEffectDamageResistance lowers
        /// the percent of damage taken by its EffectPoints. Example: boots 10 and vest 20 leave
        /// 70%, so 50 damage removes 35 Health.
        /// </summary>
        public void MakeDamage(float damage)
        {
            float damageResistencePercent = 100f;
            if (Inventory.BootsSlot != null && Inventory.BootsSlot.Item != null
                && Inventory.BootsSlot.Item.ItemEffect is ItemEffectDamageResistance)
            {
                damageResistencePercent -= Inventory.BootsSlot.Item.ItemEffect.EffectPoints;
            }
            if (Inventory.VestSlot != null && Inventory.VestSlot.Item != null
                && Inventory.VestSlot.Item.ItemEffect is ItemEffectDamageResistance)
            {
                damageResistencePercent -= Inventory.VestSlot.Item.ItemEffect.EffectPoints;
            }
            if (Inventory.HatSlot != null && Inventory.HatSlot.Item != null
                && Inventory.HatSlot.Item.ItemEffect is ItemEffectDamageResistance)
            {
                damageResistencePercent -= Inventory.HatSlot.Item.ItemEffect.EffectPoints;
            }
            if (Inventory.PantsSlot != null && Inventory.PantsSlot.Item != null
                && Inventory.PantsSlot.Item.ItemEffect is ItemEffectDamageResistance)
            {
                damageResistencePercent -= Inventory.PantsSlot.Item.ItemEffect.EffectPoints;
            }

            // The factor 0.01 turns the percentage into a fraction of the incoming damage.
            Health -= damage * damageResistencePercent * 0.01f;
            // Every hit taken also goes to the equipment panel's durability handling, whatever the
            // armour.
            EquipmentPanel.ChangeDurability();
            ShowDamageEffect();
        }

        /// <summary>
        /// Restarts the blood flash for each hit. A flash still running is stopped first, so only
        /// one fade sequence drives the sprite's alpha.
        /// </summary>
        public void ShowDamageEffect()
        {

            // BloodAnimationPlayed is cleared before stopping, because a stopped coroutine never
            // reaches its own reset at the end.
            if (BloodAnimationPlayed && _bloodAnimationCoroutine != null)
            {
                BloodAnimationPlayed = false;
                StopCoroutine(_bloodAnimationCoroutine);
            }
            _bloodAnimationCoroutine = StartCoroutine(ShowDamageEffectAnimation());
        }

        /// <summary>
        /// Cancels a blood flash in progress without starting a new one. The sprite is left in
        /// whatever state the flash had reached.
        /// </summary>
        public void StopDamageEffect()
        {
            if (BloodAnimationPlayed && _bloodAnimationCoroutine != null)
            {
                BloodAnimationPlayed = false;
                StopCoroutine(_bloodAnimationCoroutine);
            }
        }

        /// <summary>
        /// The sprite fades from alpha 0 to 1 over 0.2 s, then back to 0 over 0.4 s, and is hidden
        /// after 0.6 s in total. The flag is true for that whole span.
        /// </summary>
        private IEnumerator ShowDamageEffectAnimation()
        {
            BloodAnimationPlayed = true;
            GameManager.SoundManager.PlaySound("player_hurt");
            if (!MainHud.BloodEffectSprite.gameObject.activeSelf)
            {
                MainHud.BloodEffectSprite.gameObject.SetActive(true);
            }
            
            var blood = MainHud.BloodEffectSprite;
            blood.alpha = 0;
            TweenAlpha.Begin(blood.gameObject, 0.2f, 1f);
            yield return new WaitForSeconds(0.2f);
            TweenAlpha.Begin(blood.gameObject, 0.4f, 0f);
            yield return new WaitForSeconds(0.4f);
            MainHud.BloodEffectSprite.gameObject.SetActive(false);
            BloodAnimationPlayed = false;
        }

        /// <summary>
        /// timeFactor restores 100 energy per 3600 s offline, or per 1800 s when on a bed. Example:
        /// 30 minutes (1800 s) off a bed gives 1800 / 36 = 50 energy. The total is capped at 100.
        /// SleepTime keeps the raw seconds.
        /// </summary>
        public void RefreshPlayerEnergy(TimeSpan timeSinceLastLogout, bool onBed)
        {
            SleepTime = timeSinceLastLogout.TotalSeconds;
            float timeFactor = 1f/36;
            if (onBed)
            {
                timeFactor *= 2f;
            }
            Energy += (float) timeSinceLastLogout.TotalSeconds * timeFactor;
            if (Energy > 100)
            {
                Energy = 100;
            }
            string message = string.Format(Localization.Get("fell_asleep_time"),
                timeSinceLastLogout.Days, timeSinceLastLogout.Hours, timeSinceLastLogout.Minutes);
            // The "AnotherPlayerIslands" preference replaces the time-asleep message with the
            // island message. The formatted message is built either way.
            MainHud.InfoLog.ShowText(PlayerPrefbsManager.IsTrue("AnotherPlayerIslands") 
                ? Localization.Get("you_move_another_player_island") : message);
        }

        /// <summary>
        /// Same fade-in/fade-out flash as the blood effect, on the poisoning sprite, but it starts
        /// after a 1 s wait and sets no flag.
        /// </summary>
        protected override IEnumerator ShowPoisoningEffectAnimation()
        {
            yield return new WaitForSeconds(1f);
            if (!MainHud.PoisoningEffectSprite.gameObject.activeSelf)
            {
                MainHud.PoisoningEffectSprite.gameObject.SetActive(true);
            }

            var blood = MainHud.PoisoningEffectSprite;
            blood.alpha = 0;
            TweenAlpha.Begin(blood.gameObject, 0.2f, 1f);
            yield return new WaitForSeconds(0.2f);
            TweenAlpha.Begin(blood.gameObject, 0.4f, 0f);
            yield return new WaitForSeconds(0.4f);
            MainHud.PoisoningEffectSprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// Multiplayer sync runs before the dead and asleep checks, so peers keep receiving this
        /// player's pose in those states. The death and sleep checks come after the stats update,
        /// so a frame that drops Health or Energy to zero stops before any input is handled.
        /// </summary>
        protected override void OnUpdate(float deltaTime)
        {
            if (!_initialized)
            {
                return;
            }
            // Also starts multiplayer setup once a game has begun (see DoMultiplayerUpdate).
            DoMultiplayerUpdate();
            if (IsDead)
            {
                return;
            }
            // While asleep, the base update, the stat decay and all input are skipped.
            if (CheckSleepCondition())
            {
                return;
            }
            base.OnUpdate(deltaTime);
            UpdateMainPlayerStats(deltaTime);

            // If is dead stop update everything
            if (CheckIfDead())
            {
                return;
            }
            if (CheckIfFellAsleep())
            {
                return;
            }
            // Auto-aim only drops a target that has gone out of range or died. New targets arrive
            // through UpdateNearAnimal.
            if (AutoAimMode)
            {
                UpdateAutoAim();
            }
            UpdateGetItem();
            UpdatePlayerActions();
            CheckControls();
            CheckUseButton();
            CheckRaycastTimer(deltaTime);
            CheckConstructionTemplateUpdate();
            CheckConstructionModeUpdate();
        }

        /// <summary>
        /// Returns true while the player should keep sleeping. OnUpdate does not decay Energy in
        /// that state, so waking depends on Energy being raised above 5 elsewhere, for example by
        /// RefreshPlayerEnergy. Waking shows the HUD and unlocks movement.
        /// </summary>
        private bool CheckSleepCondition()
        {
            if (IsSleeping)
            {
                // Waking needs Energy above 5, while falling asleep happens at 0. The gap keeps
                // the player from dropping straight back to sleep.
                if (Energy > 5)
                {
                    IsSleeping = false;
                    MainHud.gameObject.SetActive(true);
                    MoveController.Locked = false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Advances the current hand action with Time.deltaTime and releases it once done, which
        /// lets AttackButtonClicked start the next one.
        /// </summary>
        private void UpdatePlayerActions()
        {
            if (_currentPlayerAction != null)
            {
                _currentPlayerAction.OnUpdate(Time.deltaTime);
                if (_currentPlayerAction.IsDone)
                {
                    _currentPlayerAction = null;
                }
            }
        }

        /// <summary>
        /// Decay per second: energy 0.06, hunger 0.07, thirst 0.08. From 100, these empty in about
        /// 1667 s, 1429 s and 1250 s. A stat just above zero can dip slightly below for one frame
        /// before the next frame clamps it to 0.
        /// </summary>
        private void UpdateMainPlayerStats(float deltaTime)
        {
            if (Energy > 0)
            {
                Energy -= Time.deltaTime * 0.06f;
            }
            else
            {
                Energy = 0;
            }
            if (Hunger > 0)
            {
                Hunger -= Time.deltaTime * 0.07f;
            }
            else
            {
                Hunger = 0;
            }
            if (Thirst > 0)
            {
                Thirst -= Time.deltaTime * 0.08f;
            }
            else
            {
                Thirst = 0;
            }
            // Each exhausted stat drains Health at its own rate from the base class, and the
            // drains add up. Hunger and thirst both at 0 lose Health at the sum of both rates.
            if (Hunger <= 0)
            {
                Health -= deltaTime * HungerLifeDecSpeed;
            }
            if (Thirst <= 0)
            {
                Health -= deltaTime * ThirstLifeDecSpeed;
            }
            if (O2Level <= 0)
            {
                Health -= deltaTime * O2LifeDecSpeed;
            }
            // Oxygen drains at 4 per second under water (100 to 0 in 25 s) and refills at 8 per
            // second above it (empty to full in 12.5 s). The O2 Health drain above uses the level
            // from before this update.
            if (IsUnderWater)
            {
                if (O2Level > 0)
                {
                    O2Level -= deltaTime * 4f;
                }
                else
                {
                    O2Level = 0f;
                }
            }
            else
            {
                if (O2Level < 100f)
                {
                    O2Level += deltaTime * 8;
                }
                else
                {
                    O2Level = 100f;
                }
            }
        }

        /// <summary>
        /// Dying is one-way within this class: IsDead is never reset here, so every later OnUpdate
        /// returns right after multiplayer sync. The HUD is destroyed rather than hidden, and the
        /// after-death panel is loaded from Resources.
        /// </summary>
        private bool CheckIfDead()
        {
            if (Health <= 0)
            {
                IsDead = true;
                Destroy(MainHud.gameObject);
                MoveController.Locked = true;
                var panelPrefab = Resources.Load<GameObject>("Prefabs/UI/AfterDeathPanel");
                var panel =
                    GameManager.DisplayManager.ShowView(panelPrefab);
                panel.Init(GameManager);
                MoveController.MainCameraFootStepAnimation.Play("PlayerDied");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Energy reaching 0 locks movement and opens the fell-asleep panel. CheckSleepCondition
        /// then holds the player asleep until Energy rises above 5.
        /// </summary>
        private bool CheckIfFellAsleep()
        {
            if (Energy <= 0)
            {
                IsSleeping = true;
                MoveController.Locked = true;
                var panelPrefab = Resources.Load<GameObject>("Prefabs/UI/FellAsleepPanel");
                var panel =
                    GameManager.DisplayManager.ShowView(panelPrefab);
                panel.Init(GameManager);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first Space press switches to keyboard control and adds the KeyboardInputController
        /// component only once. After that, ProcessInput runs every frame, since nothing in this
        /// class turns KeyControls off.
        /// </summary>
        private void CheckControls()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                JumpButtonClicked(null);
                MoveController.KeyControls = true;
                if (_keyboardInputController == null)
                {
                    _keyboardInputController = gameObject.AddComponent<KeyboardInputController>();     
                }
            }
            if (MoveController.KeyControls && _keyboardInputController != null)
            {
                _keyboardInputController.ProcessInput(this);
            }
        }

        /// <summary>
        /// Returns true only when a new object was grabbed. When something is already held, it is
        /// placed instead and false is returned. The 5-unit ray has no layer mask, and Grab may
        /// refuse, leaving nothing held.
        /// </summary>
        private bool GrabItem()
        {
            if (_currentMoveableObj != null)
            {
                _currentMoveableObj.Place();
                _currentMoveableObj = null;
                return false;
            }

            var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 5f))
            {
                if (hit.collider != null)
                {
                    MainHud.InteractionLabel.text = string.Empty;
                    var moveableObj = hit.collider.gameObject.GetComponent<IMoveable>();
                    if (moveableObj != null)
                    {
                        if (moveableObj.Grab(this))
                        {
                            _currentMoveableObj = moveableObj;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Refreshes the interaction label about once per second instead of every frame. The checks
        /// run in order (resource spawner, world item, inventory box), so when a collider carries
        /// several of these, the last match sets the text.
        /// </summary>
        private void CheckRaycastTimer(float deltaTime)
        {
            if (_raycastTimer < 0f)
            {
                var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 5f))
                {
                    if (hit.collider != null)
                    {
                        MainHud.InteractionLabel.text = string.Empty;
                        // For resource spawner
                        var resourceSpawner =
                            hit.collider.gameObject.GetComponent<CraftResourceSpawner>();
                        // The label shows the spawner's ResourceType enum name, not a localized
                        // string.
                        if (resourceSpawner != null)
                        {
                            MainHud.InteractionLabel.text = resourceSpawner.ResourceType.ToString();
                        }

                        // For world items
                        var worldItem = hit.collider.gameObject.GetComponent<WorldItem>() ;
                        if(worldItem != null)
                        {
                            // Falls back to the raw ItemType string when the item has no
                            // localization key.
                            MainHud.InteractionLabel.text = string.IsNullOrEmpty(worldItem.LocalizationName)
                                ? worldItem.ItemType
                                : Localization.Get(worldItem.LocalizationName);
                        }

                        // For inventory boxes
                        var inventoryBox = hit.collider.gameObject.GetComponent<InventoryBox>();
                        if (inventoryBox != null)
                        {
                            MainHud.InteractionLabel.text = inventoryBox.Name;
                        }
                    }
                    else
                    {
                        MainHud.InteractionLabel.text = string.Empty;
                    }
                }
                else
                {
                    MainHud.InteractionLabel.text = string.Empty;
                }
                // Resetting to 1 means the next raycast happens once a second of deltaTime has
                // been subtracted and the timer drops below zero.
                _raycastTimer = 1f;
            }
            else
            {
                _raycastTimer -= deltaTime;
            }
        }

        /// <summary>
        /// Moves the construction preview every frame using a 20-unit ray. Terrain hits snap
        /// through GetConstrItemPos, floor the Y, then add 2 and ConstructionHeightMod. Example: a
        /// snapped Y of 5.7 becomes 5, then 7, plus the modifier. Misses and plain objects park the
        /// preview at DropObjectSpawnPlace.
        /// </summary>
        private void CheckConstructionTemplateUpdate()
        {
            if (ConstructionTemplate != null && PrevSelectedItem is ConstructionItem)
            {
                var constrItem = PrevSelectedItem as ConstructionItem;
                var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 20f))
                {
                    var boxCollider = hit.collider as BoxCollider;
                    // Support new construction on terrain
                    if (hit.collider is TerrainCollider)
                    {
                        // The hit point is set as world position first, so the snapping below
                        // works on the matching local position.
                        ConstructionTemplate.transform.position = hit.point;
                        var curPos = ConstructionTemplate.transform.localPosition;
                        curPos = ConstructionManager.GetConstrItemPos(PrevSelectedItem as ConstructionItem, curPos);
                        curPos.y = Mathf.FloorToInt(curPos.y);
                        curPos.y += 2f;
                        curPos.y += ConstructionHeightMod;
                        ConstructionTemplate.transform.localPosition = curPos;
                    }
                    else if (boxCollider != null)
                    {
                        // A construction slot collider snaps the preview to the slot's position
                        // and rotation when the slot type matches the item.
                        var controller = boxCollider.GetComponent<ConstructionObjectPlaceController>();
                        if (controller != null)
                        {
                            // When the slot type does not match, the preview stays where it was
                            // last frame.
                            if (constrItem.ConstructionType == controller.ConstrObjType)
                            {
                                ConstructionTemplate.transform.position = controller.transform.position;
                                ConstructionTemplate.transform.localRotation = controller.transform.localRotation;
                            }
                        }
                        else
                        {
                            ConstructionTemplate.transform.position = DropObjectSpawnPlace.transform.position;
                        }
                    }
                    else
                    {
                        ConstructionTemplate.transform.position = DropObjectSpawnPlace.transform.position;
                    }
                }
                else
                {
                    ConstructionTemplate.transform.position = DropObjectSpawnPlace.transform.position;
                }
            }
        }

        /// <summary>
        /// Only calls EnableConstructionMode when the template's presence changes, so construction
        /// controllers are switched once per change, not every frame.
        /// </summary>
        private void CheckConstructionModeUpdate()
        {
            if (ConstructionTemplate != null)
            {
                if (!IsConstructionMode)
                {
                    IsConstructionMode = true;
                    EnableConstructionMode(IsConstructionMode);
                }
            }
            else
            {
                if (IsConstructionMode)
                {
                    IsConstructionMode = false;
                    EnableConstructionMode(IsConstructionMode);
                }
            }
        }

        /// <summary>
        /// Tells a tap from a hold. Releasing before 1 s counts as a click and calls
        /// UseButtonClicked. Holding past 1 s calls GrabItem and clears the pressed flag. On the
        /// next frame, the release branch sees a time above the threshold and only resets, without
        /// clicking.
        /// </summary>
        private void CheckUseButton()
        {
            if (IsUseButtonPressed)
            {
                _useButtonPressTime += Time.deltaTime;
                MainHud.UseButton.FillSprite.fillAmount = _useButtonPressTime/UseButtonPressTreshold;
                if (_useButtonPressTime > UseButtonPressTreshold)
                {
                    GrabItem();
                    MainHud.UseButton.FillSprite.fillAmount = 0f;
                    IsUseButtonPressed = false;
                }
            }
            else
            {
                if (_useButtonPressTime > 0f)
                {
                    if (_useButtonPressTime < UseButtonPressTreshold)
                    {
                        UseButtonClicked(null);
                    }
                    MainHud.UseButton.FillSprite.fillAmount = 0f;
                    _useButtonPressTime = 0f;
                }
            }
        }

        /// <summary>
        /// Called with the button's down and up state. CheckUseButton does the timing.
        /// </summary>
        public void UseButtonPressed(GameObject go, bool pressed)
        {
            IsUseButtonPressed = pressed;
        }

        /// <summary>
        /// Controller button event call for using world objects. Also can hit animal or enemy
        /// </summary>
        public void UseButtonClicked(GameObject go)
        {
            // Checks in priority order: placing a carried object, closing an open box panel
            // together with the inventory and equipment panels, then a 5-unit interaction raycast.
            if (_currentMoveableObj != null)
            {
                _currentMoveableObj.Place();
                _currentMoveableObj = null;
                return;
            }
            if (InventoryBoxPanel.IsShowing)
            {
                InventoryBoxPanel.Hide();
                InventoryPanel.Hide();
                EquipmentPanel.Hide();
                return;
            }
            var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            RaycastHit hit;
            // Bit 4 set, then inverted, gives a mask that hits every layer except layer 4.
            int layerMask = 1 << 4;
            // bits complement to include everything BUT the layer
            layerMask = ~layerMask;
            if (Physics.Raycast(ray, out hit, 5f, layerMask))
            {
                if (hit.collider != null)
                {
                    // The interactive component hit last is kept in InteractivePanel. An
                    // interactive hit ends the click, whether Use succeeds or not.
                    InteractivePanel = hit.collider.gameObject.GetComponent<IBaseInteractive>();
                    if (InteractivePanel != null)
                    {
                        // The error key is read before Use runs. A null key falls back to the
                        // generic "no skills" message.
                        string useError = InteractivePanel.IsNotUsingLocalization;
                        if (!InteractivePanel.Use())
                        {
                            MainHud.InfoLog.ShowText(Localization.Get(useError ?? "ui-dont_have_skills_to_use"), type: InfoLogTextColor.Yellow);
                        }
                        return;
                    }

                    // Opening a box gives the panel that box's inventory and opens the player's
                    // inventory without the equipment panel. ShowInventory toggles, so this relies
                    // on the inventory being closed.
                    var inventoryBox = hit.collider.gameObject.GetComponent<InventoryBox>();
                    if (inventoryBox != null)
                    {
                        InventoryBoxPanel.SetInventory(inventoryBox.GetInventory());
                        InventoryBoxPanel.Show();
                        ShowInventory(false);
                        InventoryBoxPanel.Refresh();
                    }

                    // Check world item
                    var worldItem = hit.collider.gameObject.GetComponent<WorldItem>();
                    // A world item is only removed from the world after Inventory.Add accepts it.
                    // Example text: "+3 " followed by the item's localized name.
                    if (worldItem != null)
                    {
                        var itemHolder = worldItem.Get();
                        if (Inventory.Add(itemHolder))
                        {
                            // Only WorldItemConditionSwitcher items run extra logic when picked
                            // up. The Unity object converts to false when the cast fails.
                            var holder = worldItem as WorldItemConditionSwitcher;
                            if (holder)
                            {
                                holder.ActivateCondition();
                            }
                            var text = "+" + itemHolder.Amount + " " + Localization.Get(itemHolder.Item.LocalizedName);
                            MainHud.InfoLog.ShowText(text);
                            GameManager.WorldObjectsCreator.RemoveWorldItem(worldItem);
                        }
                        else
                        {
                            MainHud.InfoLog.ShowText(Localization.Get("no_place_in_inventory"), type: InfoLogTextColor.Red);
                        }
                    }
                }
            }
        }

        public void InventoryButtonClicked(GameObject go)
        {
            ShowInventory();
        }

        /// <summary>
        /// Toggles the inventory. Opening refreshes its contents and, by default, shows equipment
        /// too. Closing always hides both panels.
        /// </summary>
        public void ShowInventory(bool withEquipment = true)
        {
            if (InventoryPanel.IsShowing)
            {
                InventoryPanel.Hide();
                EquipmentPanel.Hide();
            }
            else
            {
                InventoryPanel.Show();
                InventoryPanel.Refresh();
                if (withEquipment)
                {
                    EquipmentPanel.Show();
                }
            }
        }

        /// <summary>
        /// Toggles only the equipment panel, leaving the inventory as it is.
        /// </summary>
        public void EquipmentButtonClicked(GameObject go)
        {
            if (EquipmentPanel.IsShowing)
            {
                EquipmentPanel.Hide();
            }
            else
            {
                EquipmentPanel.Show();
            }
        }

        /// <summary>
        /// Only raises the jump flag. FpsControls performs the jump.
        /// </summary>
        public void JumpButtonClicked(GameObject go)
        {
            MoveController.Jump = true;
        }

        /// <summary>
        /// Sprinting doubles speed from 4 to 8 and switches the hands between the "Run" and
        /// "IdleWeapon" triggers.
        /// </summary>
        public void SprintButtonPressed(GameObject go, bool pressed)
        {
            MoveController.Speed = pressed ? 8f : 4f;
            MoveController.RunMode = pressed;
            SetHandsAnimation(pressed ? "Run" : "IdleWeapon");
        }

        public void StatsButtonClicked(GameObject go)
        {
            // Flips the HUD between its views through PlayerMainHUD.ToggleView.
            MainHud.ToggleView();
        }

        public void AttackButtonPressed(GameObject go, bool state)
        {
            _attackButtonPressed = state;
            // Automatic weapons fire from press and release: the coroutine keeps shooting while
            // the button flag stays true and the weapon stays in hand; each press or release ends
            // the loop of the one before, so only one runs.
            if (_machineAttackCoroutine != null)
            {
                StopCoroutine(_machineAttackCoroutine);
            }
            if (QuickslotsPanel.ActiveSlot != null && QuickslotsPanel.ActiveSlot.Item != null)
            {
                // Only Mp44 and Sten use this loop, firing every 0.12 s (about 8 shots a second)
                // and every 0.15 s (about 6.7 a second). A release also reaches this point, and
                // the loop it starts ends at once because the flag is false.
                if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "Mp44")
                {
                    _machineAttackCoroutine = StartCoroutine(WeaponMachineAttack(typeof(Mp44Ammo), 0.12f, QuickslotsPanel.ActiveSlot.Item.Item.DamagePoints));
                }
                
                if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "Sten")
                {
                    _machineAttackCoroutine = StartCoroutine(WeaponMachineAttack(typeof(StenAmmo), 0.15f, QuickslotsPanel.ActiveSlot.Item.Item.DamagePoints));
                }
            }
        }

        /// <summary>
        /// Controller button event call for attacking with items in hand. 
        /// Also can use grenade, syringe, fruits etc.
        /// </summary>
        public void AttackButtonClicked(GameObject go)
        {
            // While a punch or swing is running, extra clicks are dropped.
            if (_currentPlayerAction != null)
            {
                return;
            }

            // An empty hand cancels any construction preview and throws a punch as a HandAttack
            // action.
            if (QuickslotsPanel.ActiveSlot == null || QuickslotsPanel.ActiveSlot.Item == null)
            {
                if (ConstructionTemplate != null)
                {
                    Destroy(ConstructionTemplate.gameObject);
                    MainHud.EnableConstructionHelpButtons(false);
                    ConstructionTemplate = null;
                }
                SetHandsAnimation("Punch_Right");
                _currentPlayerAction = new HandAttack();
                _currentPlayerAction.Init();
                return;
            }
            else
            {
                // Weapons are chosen by their Name string, so these names must match the item data
                // exactly, including "SmallCorssbow".
                if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "Bow")
                {
                    BowAttack();
                    return;
                }

                // The fishing rod and the melee branch do not return. Control goes on to the
                // construction and ground-placement checks below, while every other named item
                // returns from its branch.
                if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "Fishrod")
                {
                    UseFishRod();
                }
                else if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "SmallCorssbow")
                {
                    CrossbowAttack();
                    return;
                }
                else if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "Colt")
                {
                    WeaponAttack(typeof(Ammo45Acp), QuickslotsPanel.ActiveSlot.Item.Item.DamagePoints);
                    return;
                }
                else if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "Carbine")
                {
                    WeaponAttack(typeof(CarabineAmmo), QuickslotsPanel.ActiveSlot.Item.Item.DamagePoints);
                    return;
                }
                else if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "Luger")
                {
                    WeaponAttack(typeof(LugerAmmo), QuickslotsPanel.ActiveSlot.Item.Item.DamagePoints);
                    return;
                }
                else if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "Mp44"
                    || QuickslotsPanel.ActiveSlot.Item.Item.Name == "Sten")
                {
                    // Clicks do nothing for automatic weapons, because AttackButtonPressed fires
                    // them on press.
                    return;
                }
                else if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "Grenade")
                {
                    // The grenade runs as a coroutine because the throw and the explosion are
                    // spread over several seconds.
                    StartCoroutine(GrenadeAttack(QuickslotsPanel.ActiveSlot.Item.Item.DamagePoints));
                    return;
                }
                else if (QuickslotsPanel.ActiveSlot.Item.Item.Name == "C4")
                {
                    C4Attack();
                    return;
                }
                else 
                {
                    // Any other item swings. Damage is not applied here but when the MeleeAttack
                    // action raises OnAttackTime, which calls OnMeleeAttack.
                    SetHandsAnimation("Swing_1");
                    _currentPlayerAction = new MeleeAttack();
                    _currentPlayerAction.Init();
                    (_currentPlayerAction as MeleeAttack).OnAttackTime += OnMeleeAttack;
                }
            }
            // Construct
            var constructionItem = QuickslotsPanel.ActiveSlot.Item.Item as ConstructionItem;
            // A construction item in hand also reaches this point after its swing starts. The
            // 20-unit ray excludes layer 4, the same as the preview.
            if (constructionItem != null)
            {
                var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                RaycastHit hit;
                int layerMask = 1 << 4;
                // bits complement to include everything BUT the layer
                layerMask = ~layerMask;
                if (Physics.Raycast(ray, out hit, 20f, layerMask))
                {
                    var constrObjController = hit.collider.GetComponent<ConstructionObjectPlaceController>();
                    if (constrObjController != null && constructionItem.ConstructionType == constrObjController.ConstrObjType)
                    {
                        // The slot's parent object holds the stage controller, which decides
                        // whether this slot collider can still take a part.
                        var stageController = constrObjController.gameObject.transform.parent.gameObject.GetComponent<ConstructionStageController>();
                        if (stageController.CanPlace(hit.collider as BoxCollider))
                        {
                            var constrPartPrefab = Resources.Load<GameObject>(constructionItem.ConstructionPrefab);
                            var itemGo = Instantiate(constrPartPrefab, hit.point, Quaternion.identity);
                            var constrPartMark = itemGo.GetComponent<ConstructionPartMarker>();
                            // Door or window extras go onto the new part before it is attached to
                            // the stage.
                            AddAdditionalConstrItem(constrPartMark, constructionItem.AdditionalItemPrefab);

                            stageController.SetConstructionPart(itemGo, hit.collider as BoxCollider);
                            itemGo.transform.position = hit.collider.transform.position;
                            // The part is snapped to the slot collider's own position and
                            // rotation, not to the exact hit point.
                            itemGo.transform.localRotation = hit.collider.transform.localRotation;

                            // One item is used per placed part. When the stack runs out, the
                            // preview is removed below.
                            QuickslotsPanel.ActiveSlot.Item.ChangeAmount(-1);

                            InventoryPanel.Refresh();
                            QuickslotsPanel.Refresh();
                            if (QuickslotsPanel.ActiveSlot == null || QuickslotsPanel.ActiveSlot.Item == null)
                            {
                                Destroy(ConstructionTemplate);
                                MainHud.EnableConstructionHelpButtons(false);
                            }
                            return;
                        }
                    }
                    // A foundation on a free spot goes through the same snapping as the preview
                    // (floor Y, +2, plus ConstructionHeightMod), so it lands where the template
                    // was shown.
                    if (constructionItem.ConstructionType == ConstructionObjectType.Foundation &&
                        !GameManager.ConstructionManager.IsPlaceBusy(hit.point))
                    {
                        var item = QuickslotsPanel.ActiveSlot.Item.Item as ConstructionItem;
                        var constrPartPrefab = Resources.Load<GameObject>(constructionItem.ConstructionPrefab);
                        var itemGo = Instantiate(constrPartPrefab, hit.point, Quaternion.identity);
                        itemGo.transform.position = hit.point;
                        Vector3 itemPos = itemGo.transform.localPosition;
                        itemPos = ConstructionManager.GetConstrItemPos(constructionItem, itemPos);
                        itemPos.y = Mathf.FloorToInt(itemPos.y);
                        itemPos.y += 2f;
                        itemPos.y += ConstructionHeightMod;
                        itemGo.transform.localPosition = itemPos;
                        // The foundation is registered as a construction square and linked to its
                        // controller. The map rebuilds when the foundation is destroyed, and peers
                        // are told it was created.
                        var constrSquare = GameManager.ConstructionManager.PlaceFoundation(itemPos, item);
                        var foundation = itemGo.GetComponent<ConstructionFoundationController>();
                        foundation.Init(constrSquare, GameManager, item);
                        GameManager.ConstructionManager.SqToContrLink[constrSquare] = foundation;
                        foundation.OnDestroyAction += GameManager.ConstructionManager.RefreshMapConstructions;
                        foundation.SendCreateInMPMessage();

                        QuickslotsPanel.ActiveSlot.Item.ChangeAmount(-1);
                        InventoryPanel.Refresh();
                        QuickslotsPanel.Refresh();
                        if (QuickslotsPanel.ActiveSlot == null || QuickslotsPanel.ActiveSlot.Item == null)
                        {
                            Destroy(ConstructionTemplate);
                            MainHud.EnableConstructionHelpButtons(false);
                        }
                        return;
                    }
                }
            }

            // Ground placement needs the template object that UseItem creates. Without one, the
            // click only swings.
            var groundPlacementItem = QuickslotsPanel.ActiveSlot.Item.Item;
            if (!string.IsNullOrEmpty(groundPlacementItem.GroundPlacementTemplatePrefab))
            {
                if (CurrentGroundPlacementObject != null)
                {
                    var prefab = Resources.Load<GameObject>(groundPlacementItem.GroundPlacementPrefab);
                    var item = Instantiate(prefab);
                    // Reuses the prefab's GroundItemController when it has one and adds one
                    // otherwise. Each one is tagged with the loaded level's name.
                    var groundItemController = item.GetComponent<GroundItemController>() ??
                                               item.AddComponent<GroundItemController>();
                    groundItemController.IslandName = Application.loadedLevelName;
                    item.transform.position = CurrentGroundPlacementObject.transform.position;
                    item.transform.rotation = CurrentGroundPlacementObject.transform.rotation;
                    GameManager.GroundPlacedItemsController.ItemPlaced(groundPlacementItem, item);

                    QuickslotsPanel.ActiveSlot.Item.ChangeAmount(-1);
                    // Using the last item of the stack removes the preview and hides the rotate
                    // buttons.
                    if (QuickslotsPanel.ActiveSlot.Item.Amount == 0)
                    {
                        Destroy(CurrentGroundPlacementObject);
                        MainHud.EnableRotateButtons(false);
                    }
                    QuickslotsPanel.ActiveSlot.UpdateView();                  
                }
            }
        }

        /// <summary>
        /// Casting is handed to the fishing rod controller. Nothing happens if none is assigned.
        /// </summary>
        private void UseFishRod()
        {
            if (FishrodController == null)
            {
                return;
            }
            FishrodController.Use();
        }

        /// <summary>
        /// AttackPlayed blocks further shots until it is set back to false, which this class does
        /// not do. A shot needs at least one Arrow in the inventory and wears the bow by one
        /// durability point.
        /// </summary>
        private void BowAttack()
        {
            if (!AttackPlayed)
            {
                if(Inventory.GetAmountResource(typeof(Arrow)) == 0)
                {
                    return;
                }
                ChangeDurability();
                GameManager.SoundManager.PlaySound("bowstring");
                AttackPlayed = true;
                _bowController.Attack();
                BowPlacerAnimation.Play();
                Achievements.IncrementBowman(1);
            }
        }

        /// <summary>
        /// With no bolts, only the dry sound plays. While the crossbow is reloading, clicks are
        /// ignored.
        /// </summary>
        private void CrossbowAttack()
        {
            if(Inventory.GetAmountResource(typeof(SmallBolt)) == 0)
            {
                GameManager.SoundManager.PlaySound("colt_dry");
                return;
            }
            if (!_smallCrossbowController.Reloading)
            {
                _smallCrossbowController.Attack();
            }
        }

        /// <summary>
        /// Fires at once, then once per delay, while the button stays down and the active slot
        /// holds the same ItemHolder reference. Switching items ends the loop even while the button
        /// is held.
        /// </summary>
        private IEnumerator WeaponMachineAttack(Type ammoType, float delay, float damage)
        {
            var weapon = QuickslotsPanel.ActiveSlot.Item;
            while (_attackButtonPressed && QuickslotsPanel.ActiveSlot.Item == weapon)
            {
                WeaponAttack(ammoType, damage);
                yield return new WaitForSeconds(delay);
            }
        }

        /// <summary>
        /// Timeline of a throw: a grenade is used and the throw animation starts. At 1 s it spawns
        /// and is pushed with force 700 along the camera's forward direction. At 1.6 s the hands
        /// are reset if none are left. At 3 s it explodes.
        /// </summary>
        private IEnumerator GrenadeAttack(float damage)
        {
            if (FireWeaponController.Fireing)
            {
                yield break;
            }
            if(Inventory.GetAmountResource(typeof(Grenade)) == 0)
            {
                yield break;
            }
            var grenade = Inventory.GetItemHolder(typeof(Grenade), 1);
            if (grenade != null)
            {
                UseEquipmentItem(grenade); 
                QuickslotsPanel.Refresh();
            }
            FireWeaponController.Fire(true);
            yield return new WaitForSeconds(1f);
            GameObject grenadeGo = Instantiate(GrenadePrefab);
            GrenadeController grenadeController = grenadeGo.GetComponent<GrenadeController>();
            grenadeGo.transform.position = GrenadeStartPosition.position;
            grenadeGo.transform.rotation = GrenadeStartPosition.rotation;
            grenadeController.RigidBody.AddForce(_playerCamera.transform.forward * 700);
            yield return new WaitForSeconds(0.6f);
            if (Inventory.GetAmountResource(typeof(Grenade)) == 0)
            {
                MainHud.CurrentAmmoObject.SetActive(false);
                HandsAnimator.gameObject.SetActive(true);
                FireWeaponController.DisableCurrentWeapon();
                if (CurrentHandWeapon != null)
                {
                    Destroy(CurrentHandWeapon);
                }
                SetHandsAnimation("Idle");
            }
            yield return new WaitForSeconds(1.4f);
            grenadeController.Explosion(damage, GameManager);
        }

        /// <summary>
        /// Reloading blocks shots, and an empty ammo stack only plays a dry fire. A shot wears the
        /// weapon, uses one round and fires a 500-unit ray that excludes layer 4. Only colliders
        /// with an AnimalColliderLink take damage, split into hunters and ordinary animals.
        /// </summary>
        private void WeaponAttack(Type ammoType, float damage, bool playSound = true)
        {
            if (FireWeaponController.Reloading)
            {
                return;
            }
            int ammoAmount = Inventory.GetAmountResource(ammoType);
            if (ammoAmount == 0)
            {
                FireWeaponController.Dry(playSound);
                return;
            }
            ChangeDurability();
            var ammo = Inventory.GetItemHolder(ammoType, 1);
            if (ammo != null)
            {
                UseEquipmentItem(ammo);
                QuickslotsPanel.Refresh();
            }
            FireWeaponController.Fire(playSound);
            
            var ray = _playerCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            RaycastHit hit;
            int layerMask = 1 << 4;
            layerMask = ~layerMask;
            if (Physics.Raycast(ray, out hit, 500f, layerMask))
            {
                var animalLink = hit.collider.gameObject.GetComponent<AnimalColliderLink>();
                if (animalLink != null)
                {
                    if (animalLink.IsHunter)
                    {
                        animalLink.Hunter.Hit(damage, hit.point);
                    }
                    else
                    {
                        animalLink.Animal.Hit(damage, hit.point);
                    }
                }
            }
        }

        /// <summary>
        /// C4 can only be planted on an interactive object tagged "Door" within 5 units, and only
        /// once per door. The charge is taken from the inventory only when it is placed.
        /// </summary>
        private void C4Attack()
        {
            if(Inventory.GetAmountResource(typeof(C4)) == 0)
            {
                return;
            }
            var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            RaycastHit hit;
            int layerMask = 1 << 4;
            // bits complement to include everything BUT the layer
            layerMask = ~layerMask;
            if (Physics.Raycast(ray, out hit, 5f, layerMask))
            {
                if (hit.collider != null
                    && hit.collider != null)
                {
                    var interactiveObj = hit.collider.gameObject.GetComponent<IBaseInteractive>();
                    if (interactiveObj != null)
                    {
                        if (hit.collider.gameObject.tag == "Door")
                        {
                            // Door colliders are expected to be BaseInteractiveReference objects
                            // whose main object holds the RotatedDoor.
                            var doorController =
                                (interactiveObj as BaseInteractiveReference).MainInteractiveObject.
                                    GetComponent<RotatedDoor>();
                            if (!doorController.C4Placed)
                            {
                                doorController.PlaceC4();
                                var c4 = Inventory.GetItemHolder(typeof(C4), 1);
                                if(c4 != null)
                                {
                                    UseEquipmentItem(c4);
                                    QuickslotsPanel.Refresh();
                                }
                            }
                        }
                    }
                }
            }

            // Once the last charge is gone, the hand weapon is removed and the hands return to
            // idle, whether or not this click placed one.
            if(Inventory.GetAmountResource(typeof(C4)) == 0)
            {
                MainHud.CurrentAmmoObject.SetActive(false);
                HandsAnimator.gameObject.SetActive(true);
                if (CurrentHandWeapon != null)
                {
                    Destroy(CurrentHandWeapon);
                }
                SetHandsAnimation("Idle");
            }
        }

        /// <summary>
        /// Adds a door or window prefab to a freshly placed part. The door placer takes priority,
        /// so a part with both gets only the door. The extra is reset to its placer's local origin.
        /// </summary>
        private void AddAdditionalConstrItem(ConstructionPartMarker constPartMark, string prefabName)
        {
            if (constPartMark == null || string.IsNullOrEmpty(prefabName))
            {
                return;
            }
            if (constPartMark.DoorPlacer != null && !string.IsNullOrEmpty(prefabName))
            {
                var prefab = Resources.Load<GameObject>(prefabName);
                var instance = Instantiate(prefab, Vector3.zero, Quaternion.identity);
                instance.transform.parent = constPartMark.DoorPlacer.transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localRotation = Quaternion.identity;
            }
            else if (constPartMark.WindowPlacer != null && !string.IsNullOrEmpty(prefabName))
            {
                var prefab = Resources.Load<GameObject>(prefabName);
                var instance = Instantiate(prefab, Vector3.zero, Quaternion.identity);
                instance.transform.parent = constPartMark.WindowPlacer.transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localRotation = Quaternion.identity;
            }
        }

        /// <summary>
        /// Respawns are limited to one per 120 s. The tagged "RespawnPosition" object is used when
        /// present, otherwise fixed coordinates. Example: 45.5 s after the last respawn, the log
        /// says the next one is 74.5 seconds away.
        /// </summary>
        public void Respawn()
        {
            TimeSpan timeSinceLastRespawn = DateTime.Now.Subtract(_lastRespawnTime);

            if (timeSinceLastRespawn.TotalSeconds > 120)
            {
                _lastRespawnTime = DateTime.Now;
                var respawnPlace = GameObject.FindWithTag("RespawnPosition");
                if (respawnPlace != null)
                {
                    transform.localPosition = respawnPlace.transform.position;
                }
                else
                {
                    transform.localPosition = new Vector3(940f, 16f, 860f);
                }
            }
            else
            {
                MainHud.InfoLog.ShowText("Next respawn less in " + (120 - timeSinceLastRespawn.TotalSeconds) +
                                         " seconds");
            }
        }

        /// <summary>
        /// Switches construction mode on every linked construction controller. Null entries are
        /// skipped.
        /// </summary>
        public void EnableConstructionMode(bool enableConstruction)
        {
            foreach (var constrControl in GameManager.ConstructionManager.SqToContrLink.Values)
            {
                if (constrControl != null)
                {
                    constrControl.EnableConstructionMode(enableConstruction);
                }
            }
        }

        /// <summary>
        /// Called through the MeleeAttack event, not directly by a click. Items with no
        /// DamagePoints do nothing. A 5-unit ray must hit a collider whose bounds overlap the hand
        /// contact box. Targets are tried in order: destructible object, animal, then resource
        /// spawner.
        /// </summary>
        private void OnMeleeAttack()
        {
            if (QuickslotsPanel.ActiveSlot != null && QuickslotsPanel.ActiveSlot.Item != null)
            {
                if (QuickslotsPanel.ActiveSlot.Item.Item.DamagePoints > 0f)
                {
                    var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
                    RaycastHit hit;
                    int layerMask = 1 << 4;
                    // bits complement to include everything BUT the layer
                    layerMask = ~layerMask;

                    if (Physics.Raycast(ray, out hit, 5f, layerMask))
                    {
                        if (hit.collider != null)
                        {
                            // A DestructibleObjReference sends the hit to another object's
                            // destructible component. Otherwise the collider's own object is used.
                            if (hit.collider.bounds.Intersects(HandWeaponContactPoint.bounds))
                            {
                                IDestructibleThing destructibleObj;
                                var refObj = hit.collider.gameObject.GetComponent<DestructibleObjReference>();
                                if (refObj != null)
                                {
                                    destructibleObj = refObj.DestructibleObj.GetComponent<IDestructibleThing>();
                                }
                                else
                                {
                                    destructibleObj = hit.collider.gameObject.GetComponent<IDestructibleThing>();
                                }
                                if (destructibleObj != null)
                                {
                                    destructibleObj.Hit(QuickslotsPanel.ActiveSlot.Item);
                                    var leftHp = destructibleObj.GetHp();
                                    if (leftHp > 0f)
                                    {
                                        MainHud.InfoLog.ShowText("Damaged (" + destructibleObj.GetHp().ToString("0") +
                                                                 "/" + destructibleObj.GetMaxHp().ToString("0") + ")", type: InfoLogTextColor.Yellow);
                                    }
                                    GameManager.SoundManager.PlaySound("bullet_hit_body");
                                    WeaponInteractionPoint.Emit("sawdust");
                                    ChangeDurability();
                                    return;
                                }

                                // Hit animal
                                var animalLink = hit.collider.gameObject.GetComponent<AnimalColliderLink>();
                                if (animalLink != null)
                                {
                                    if (animalLink.IsHunter)
                                    {
                                        animalLink.Hunter.Hit(QuickslotsPanel.ActiveSlot.Item.Item.DamagePoints, hit.point);
                                    }
                                    else
                                    {
                                        animalLink.Animal.Hit(QuickslotsPanel.ActiveSlot.Item.Item.DamagePoints, hit.point);
                                        // An ordinary animal killed by this hit has a 10% chance
                                        // (0 to 9 out of 0 to 99) of a celebratory voice line.
                                        if (animalLink.Animal != null && animalLink.Animal.Health <= 0 &&
                                            UnityEngine.Random.Range(0, 100) < 10)
                                        {
                                            StartCoroutine(DelayPlayPlayerSound(0.4f));
                                        }
                                    }
                                    WeaponInteractionPoint.Emit("blood");
                                    GameManager.SoundManager.PlaySound("bullet_hit_body");
                                    ChangeDurability();
                                    return;
                                }
                            }
                        }
                    }

                    // Mine resource
                    var spawner = hit.collider == null ? null : 
                        hit.collider.gameObject.GetComponent<CraftResourceSpawner>();
                    // Mining uses the same ray hit, so it only runs when the destructible and
                    // animal checks above did not return.
                    if (spawner != null)
                    {
                        if (hit.collider.bounds.Intersects(HandWeaponContactPoint.bounds))
                        {
                            // The tool must be a mining item whose MiningTypes include the
                            // spawner's resource type.
                            if (QuickslotsPanel.ActiveSlot.Item.Item.MiningItem)
                            {
                                bool miningPassed = false;
                                foreach (var miningType in QuickslotsPanel.ActiveSlot.Item.Item.MiningTypes)
                                {
                                    if (miningType == spawner.ResourceType)
                                    {
                                        miningPassed = true;
                                    }
                                }

                                if (miningPassed)
                                {
                                    // A null result means the spawner is empty. The tool's
                                    // GetResourceFactor is passed into the mining call.
                                    var itemHolder = spawner.MineResource(GameManager, QuickslotsPanel.ActiveSlot.Item.Item.GetResourceFactor);
                                    if (itemHolder != null)
                                    {
                                        if (Inventory.Add(itemHolder))
                                        {
                                            MainHud.InfoLog.ShowText(Localization.Get(itemHolder.Item.LocalizedName) + " +" +
                                                                     itemHolder.Amount);
                                            InventoryPanel.Refresh();
                                            if (itemHolder.Item.Name == "Wood")
                                            {
                                                Achievements.IncrementLumberjack(1);
                                            }
                                            else if (itemHolder.Item.Name == "Stone")
                                            {
                                                Achievements.IncrementMiner(1);
                                            }
                                        }
                                        else
                                        {
                                            MainHud.InfoLog.ShowText(Localization.Get("no_place_in_inventory"), type: InfoLogTextColor.Red);
                                        }
                                    }
                                    else
                                    {
                                        // An empty self-destroying spawner gets a 10% chance of a
                                        // voice line instead of the "nothing left" message.
                                        if (spawner.SelfDestroyWhenEmpty)
                                        {
                                            if (UnityEngine.Random.Range(0, 100) < 10)
                                            {
                                                StartCoroutine(DelayPlayPlayerSound(0.4f));
                                            }
                                        }
                                        else
                                        {
                                            MainHud.InfoLog.ShowText(string.Format(Localization.Get("there_not_left"), spawner.GetResourceName()),
                                                    type: InfoLogTextColor.Yellow);
                                        }
                                    }
                                }
                                else
                                {
                                    MainHud.InfoLog.ShowText(Localization.Get("cant_get_resource"), type: InfoLogTextColor.Red);
                                }
                            }
                            else
                            {
                                MainHud.InfoLog.ShowText(Localization.Get("cant_get_resource"), type: InfoLogTextColor.Red);
                            }
                            // Any overlap with a spawner plays its sound, emits sawdust and wears
                            // the tool by one point, even when mining was refused.
                            GameManager.SoundManager.PlaySound(spawner.GetMiningSound());
                            WeaponInteractionPoint.Emit("sawdust");
                            ChangeDurability();
                            return;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Callers pass 0.4 as the first argument, which is the volume, so the delay stays at 1 s.
        /// Clips by roll of 0 to 99: 0 to 30 gives 31%, 31 to 69 gives 39%, 70 to 99 gives 30%.
        /// </summary>
        private IEnumerator DelayPlayPlayerSound(float volume = 0.5f, float delay = 1f)
        {
            yield return new WaitForSeconds(delay);

            int randS = UnityEngine.Random.Range(0, 100);
            if (randS <= 30)
            {
                GameManager.SoundManager.PlaySound("player_oh_yeah", null, volume);
            }
            else if(randS > 30 && randS < 70)
            {
                GameManager.SoundManager.PlaySound("player_ha_ha", null, volume);
            }
            else
            {
                GameManager.SoundManager.PlaySound("player_yes", null, volume);
            }
        }

        /// <summary>
        /// Expects the active quickslot to hold an item. Only weapons and tools with Durability
        /// other than -1 wear, losing one point per call. At 0 or below, one item of the stack is
        /// used up and the hands are reset to idle.
        /// </summary>
        private void ChangeDurability(int amount = -1)
        {
            var item = QuickslotsPanel.ActiveSlot.Item.Item;
            if (item.Category == ItemCategory.Weapons 
                || item.Category == ItemCategory.Tool)
            {
                if(item.Durability != -1)
                {
                    item.CurrentDurability--;
                    if(item.CurrentDurability <= 0)
                    {
                        QuickslotsPanel.ActiveSlot.Item.ChangeAmount(-1);
                        Destroy(CurrentHandWeapon);
                        MainHud.CurrentAmmoObject.SetActive(false);
                        HandsAnimator.gameObject.SetActive(true);
                        FireWeaponController.DisableCurrentWeapon();
                        SetHandsAnimation("Idle");
                        GameManager.SoundManager.PlaySound("break_weapon");
                    }
                    QuickslotsPanel.ActiveSlot.UpdateView();
                }
            }
        }

        /// <summary>
        /// Fetches FpsControls on demand, so this also works before Init has cached MoveController.
        /// </summary>
        public void LockRotation(bool enableLock)
        {
            if (MoveController == null)
            {
                MoveController = GetComponent<FpsControls>();
            }
            MoveController.Locked = enableLock;
        }

        public void LockMovement(bool enableLock)
        {
            if (MoveController == null)
            {
                MoveController = GetComponent<FpsControls>();
            }
            MoveController.Locked = enableLock;
        }

        /// <summary>
        /// The six action triggers are cleared before the new one is set, so a trigger left over
        /// from an earlier call cannot fire later.
        /// </summary>
        public void SetHandsAnimation(string animTrigger)
        {
            HandsAnimator.ResetTrigger("IdleWeapon");
            HandsAnimator.ResetTrigger("Idle");
           
            HandsAnimator.ResetTrigger("Punch_Left");
            HandsAnimator.ResetTrigger("Punch_Right");

            HandsAnimator.ResetTrigger("Swing_1");
            HandsAnimator.ResetTrigger("Swing_2");
            HandsAnimator.SetTrigger(animTrigger);
        }

        /// <summary>
        /// Checks in order: consumables are used up, equipment items are left alone, recipes go to
        /// the crafting panel. Anything else, including null, replaces what is held in the hand.
        /// </summary>
        public override void UseItem(ItemHolder itemHolder)
        {
            if (UseConsumableItem(itemHolder, GameManager))
            {
                return;
            }
            // Equipment items return here without touching the current hand state.
            if (itemHolder?.Item is EquipmentItem)
            {
                return;
            }
            if (UseRecipe(itemHolder))
            {
                return;
            }
            MainHud.CurrentAmmoObject.SetActive(false);
            HandsAnimator.gameObject.SetActive(true);
            FireWeaponController.DisableCurrentWeapon();
            FishrodController.gameObject.SetActive(false);
            // A null or empty holder unequips. The hands are sent to idle only when a hand object
            // existed.
            if (itemHolder == null || itemHolder.Item == null)
            {
                if (CurrentHandWeapon != null)
                {
                    Destroy(CurrentHandWeapon);
                    CurrentHandWeapon = null;
                    SetHandsAnimation("Idle");
                }
                return;
            }
            else
            {
                ClearHandObjPlacers();
            }
            var constrItem = itemHolder.Item as ConstructionItem;
            if (!string.IsNullOrEmpty(itemHolder.Item.InHandPrefab))
            {
                // Setting transform.parent keeps the world scale, which changes localScale. The
                // prefab's own local scale is saved and put back after parenting.
                Vector3 previousScale = Vector3.one;
                // Special code for switching item types
                if (itemHolder.Item.Name == "Bow")
                {
                    // The bow sits under its own placer, and the hands model is hidden while it is
                    // held.
                    CurrentHandWeapon = Instantiate(Resources.Load<GameObject>(itemHolder.Item.InHandPrefab));
                    previousScale = CurrentHandWeapon.transform.localScale;
                    CurrentHandWeapon.transform.parent = BowPlacer.transform;
                    CurrentHandWeapon.transform.localPosition = Vector3.zero;
                    _bowController = CurrentHandWeapon.GetComponent<BowController>();
                    _bowController.Item = itemHolder.Item;
                    HandsAnimator.gameObject.SetActive(false);
                }
                else if (itemHolder.Item.Name == "SmallCorssbow")
                {
                    // The crossbow loads itself as soon as it is equipped, if bolts are in the
                    // inventory.
                    CurrentHandWeapon = Instantiate(Resources.Load<GameObject>(itemHolder.Item.InHandPrefab));
                    previousScale = CurrentHandWeapon.transform.localScale;
                    CurrentHandWeapon.transform.parent = WeaponPlacer.transform;
                    _smallCrossbowController = CurrentHandWeapon.GetComponent<SmallCrossbowController>();
                    _smallCrossbowController.Item = itemHolder.Item;
                    if (Inventory.GetAmountResource(typeof(SmallBolt)) > 0)
                    {
                        _smallCrossbowController.Reload();
                    }
                }
                else if (itemHolder.Item.Name == "Fishrod")
                {
                    // The fishing rod replaces the hands model and has no CurrentHandWeapon.
                    HandsAnimator.gameObject.SetActive(false);
                    FishrodController.gameObject.SetActive(true);
                }
                else if(itemHolder.Item.Name == "Carbine")
                {
                    // Firearms and the grenade are shown by FireWeaponController with their
                    // matching ammo type, and the hands model is hidden.
                    HandsAnimator.gameObject.SetActive(false);
                    FireWeaponController.SetCurrentWeapon(itemHolder.Item, typeof(CarabineAmmo));
                }
                else if (itemHolder.Item.Name == "Colt")
                {
                    HandsAnimator.gameObject.SetActive(false);
                    FireWeaponController.SetCurrentWeapon(itemHolder.Item, typeof(Ammo45Acp));
                }
                else if (itemHolder.Item.Name == "Mp44")
                {
                    HandsAnimator.gameObject.SetActive(false);
                    FireWeaponController.SetCurrentWeapon(itemHolder.Item, typeof(Mp44Ammo));
                }
                else if (itemHolder.Item.Name == "Sten")
                {
                    HandsAnimator.gameObject.SetActive(false);
                    FireWeaponController.SetCurrentWeapon(itemHolder.Item, typeof(StenAmmo));
                }
                else if(itemHolder.Item.Name == "Grenade")
                {
                    HandsAnimator.gameObject.SetActive(false);
                    FireWeaponController.SetCurrentWeapon(itemHolder.Item, typeof(Grenade));
                }
                else
                {
                    // Any other in-hand item is instantiated under WeaponPlacer.
                    CurrentHandWeapon = Instantiate(Resources.Load<GameObject>(itemHolder.Item.InHandPrefab));
                    previousScale = CurrentHandWeapon.transform.localScale;
                    CurrentHandWeapon.transform.parent = WeaponPlacer.transform;
                }

                if (CurrentHandWeapon != null)
                {
                    CurrentHandWeapon.transform.localPosition = Vector3.zero;
                    CurrentHandWeapon.transform.localRotation = Quaternion.identity;
                    CurrentHandWeapon.transform.localScale = previousScale;
                    SetHandsAnimation("IdleWeapon");
                }
            }
            else if (!string.IsNullOrEmpty(itemHolder.Item.GroundPlacementTemplatePrefab))
            {
                // Ground-placeable items get a preview under DropObjectSpawnPlace, which follows
                // the player. The HUD rotate buttons turn it.
                CurrentGroundPlacementObject = Instantiate(
                    Resources.Load<GameObject>(itemHolder.Item.GroundPlacementTemplatePrefab));
                var previousScale = CurrentGroundPlacementObject.transform.localScale;
                CurrentGroundPlacementObject.transform.parent = DropObjectSpawnPlace.transform;
                CurrentGroundPlacementObject.transform.localPosition = Vector3.zero;
                CurrentGroundPlacementObject.transform.localRotation = Quaternion.identity;
                CurrentGroundPlacementObject.transform.localScale = previousScale;
                CurrentGroundPlacementObject.GetComponent<GroundPlacementItemController>().Init(this);
                MainHud.EnableRotateButtons(true);
            }
            else if (constrItem != null)
            {
                // Construction items get a preview that CheckConstructionTemplateUpdate moves
                // every frame, plus the construction help buttons.
                ConstructionTemplate =
                    Instantiate(Resources.Load<GameObject>(constrItem.ConstructionPrefabTemplate));
                MainHud.EnableConstructionHelpButtons(true);
            }
            else
            {
                SetHandsAnimation("Idle");
            }
        }

        /// <summary>
        /// Returns true for any recipe, so a recipe is never equipped. One copy is used only when
        /// the crafting panel accepts the recipe's item.
        /// </summary>
        private bool UseRecipe(ItemHolder itemHolder)
        {
            if (itemHolder?.Item is Recipe)
            {

                var recipe = itemHolder.Item as Recipe;
                if (MainHud.CraftPanel.AddItem(recipe.RecipeItem))
                {
                    itemHolder.ChangeAmount(-1);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes any hand weapon, ground preview or construction preview before a new item is
        /// equipped, and hides their HUD buttons.
        /// </summary>
        private void ClearHandObjPlacers()
        {
            if (CurrentHandWeapon != null)
            {
                Destroy(CurrentHandWeapon);
            }
            if (CurrentGroundPlacementObject != null)
            {
                Destroy(CurrentGroundPlacementObject);
                MainHud.EnableRotateButtons(false);
            }
            if (ConstructionTemplate != null)
            {
                Destroy(ConstructionTemplate);
                MainHud.EnableConstructionHelpButtons(false);
            }
        }

        /// <summary>
        /// Takes the first animal closer than 8 units (squared 64) and keeps it until it moves
        /// beyond 10 units (squared 100) or dies. The gap between the two distances stops the
        /// target from flickering at the edge.
        /// </summary>
        public void UpdateNearAnimal(float sqrDistance, Animal animal)
        {
            if (AutoAimMode
                && _nearAnimal == null
                && sqrDistance < 8 * 8)
            {
                _nearAnimal = animal;
            }
        }

        public void UpdateAutoAim()
        {
            if (_nearAnimal != null)
            {
                if (_nearAnimal.SqrDistanceToPlayer > 10 * 10 || _nearAnimal.IsDead)
                {
                    _nearAnimal = null;
                }
            }
        }

        /// <summary>
        /// Same pattern for world items: an item is taken under squared distance 20 (about 4.5
        /// units) and dropped above 30 (about 5.5 units).
        /// </summary>
        public void UpdateNearWorldItem(float sqrDistance, WorldItem wItem)
        {
            if (_nearWorldItem == null
                && sqrDistance < 20)
            {
                _nearWorldItem = wItem;
            }
        }

        public void UpdateGetItem()
        {
            if (_nearWorldItem != null)
            {
                if (_nearWorldItem.SqrDistToPlayer > 30)
                {
                    _nearWorldItem = null;
                }
            }
        }

        /// <summary>
        /// Initializes the multiplayer game.
        /// </summary>
        public void SetupMultiplayerGame()
        {
            // One OpponentViewController is created per participant other than this player, keyed
            // by participant id. The host sends the world state and becomes ready at once. A
            // client waits for ReceiveWorldInformation.
            LocalMultiplayerController.UpdateListener = this;
            MyParticipantId = LocalMultiplayerController.GetMyParticipantId();
            var players = LocalMultiplayerController.GetAllPlayers();
			
            // Create the controllers for the other participants
            _opponentScripts = new Dictionary<string, OpponentViewController>(players.Count - 1);
            // The dictionary's initial capacity is players.Count - 1, since this player is
            // skipped.
            for (int i = 0; i < players.Count; i++)
            {
				string participantId = players[i].ParticipantId;
				if (participantId == MyParticipantId)
				    continue;
            	GameObject go = Instantiate(OpponentPrefab);
                OpponentViewController opponentScript = go.GetComponent<OpponentViewController>();
                _opponentScripts[participantId] = opponentScript;
            }
            // Determine who should send the world information
            if (GameManager.CurrentMultiplayerMode == MultiplayerMode.Host)
            {
                SendWorldInformation();
                MultiplayerReady = true;
            }
            else if (GameManager.CurrentMultiplayerMode == MultiplayerMode.Slave)
            {
                
            }
        }

        /// <summary>
        /// Sends three broadcasts in order: world items, resource spawners, then construction
        /// squares. Each one is built by the message factory and serialized with fastJSON.
        /// MultiplayerReady is set after all three are sent.
        /// </summary>
        private void SendWorldInformation()
        {
            var worldItems = new List<WorldItem>(WorldObjectsPool.WorldItemsPool.Values);
            var jsonHolder = FactoryManager.JsonMessageFactory.BuildMessage("JM_CreateWorldItem", worldItems);
            string json = fastJSON.JSON.Instance.ToJSON(jsonHolder);
            GameManager.JsonMessagesManager.SendMessageToAll(json);
            
            var resSpawnersHolder = new List<CraftResourceSpawner>(WorldObjectsPool.ResourceSpawnersPool.Values);
            var resJsonHolder = FactoryManager.JsonMessageFactory.BuildMessage("JM_CreateResourceSpawner", resSpawnersHolder);
            string resJson = fastJSON.JSON.Instance.ToJSON(resJsonHolder);
            GameManager.JsonMessagesManager.SendMessageToAll(resJson);

            var squaresHolder = FactoryManager.JsonMessageFactory.BuildMessage("JM_CreateConstructions", GameManager.ConstructionManager.ConstructionSquares);
            string squaresJson = fastJSON.JSON.Instance.ToJSON(squaresHolder);
            GameManager.JsonMessagesManager.SendMessageToAll(squaresJson);

            MultiplayerReady = true;
        }

        public void ClearWorldInfo()
        {
            // Empties the world object pools first, then the constructions.
            WorldObjectsPool.ClearWorld();
            ClearConstructions();
        }

        /// <summary>
        /// Clears each linked construction controller, then the square list. The controller links
        /// stay in SqToContrLink.
        /// </summary>
        public void ClearConstructions()
        {
            foreach (var constrControl in GameManager.ConstructionManager.SqToContrLink.Values)
            {
                constrControl.Clear();
            }
            GameManager.ConstructionManager.ConstructionSquares.Clear();
        }

        public void ReceiveWorldInformation()
        {
            // A client becomes ready here, which opens the ...Received handlers.
            MultiplayerReady = true;
        }

        /// <summary>
        /// Movement above 0.1 selects Move when running and Walk otherwise. Anything slower selects
        /// Idle.
        /// </summary>
        public void UpdateMovementAnimation()
        {
            if (MoveController.SpeedAmount > 0.1f)
            {
                FireWeaponController.SetState(MoveController.RunMode ? 
                    FireWeaponStates.Move : FireWeaponStates.Walk);
            }
            else
            {
                FireWeaponController.SetState(FireWeaponStates.Idle);
            }
        }

        /// <summary>
        /// Returns null until a local game has started and this player is ready.
        /// </summary>
        public MultiplayerController GetMultiplayerController()
        {
            if(LocalMultiplayerController.LocalMpGameWasStarted && MultiplayerReady)
            {
                return LocalMultiplayerController;
            }
            return null;
        }

        /// <summary>
        /// Setup runs once, the first frame a game has started and no opponent map exists yet. The
        /// pose is sent every frame, with rotation as Euler angles in degrees.
        /// </summary>
        private void DoMultiplayerUpdate()
        {
            if (LocalMultiplayerController.LocalMpGameWasStarted && !MultiplayerReady && _opponentScripts == null)
            {
                SetupMultiplayerGame();
            }
            LocalMultiplayerController.SendMyUpdate(transform.position.x, transform.position.y, transform.position.z,
                transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }

        /// <summary>
        /// Ignored until ready. Senders with no opponent view, such as this player, are skipped.
        /// </summary>
        public void UpdateReceived(string senderId, float posX, float posY, float posZ, float rotX, float rotY, float rotZ)
        {
            if (MultiplayerReady)
            {
                if(_opponentScripts.ContainsKey(senderId))
                {
                    OpponentViewController ovController = _opponentScripts[senderId];
                    if (ovController != null)
                    {
                        ovController.SetPlayerInformation(posX, posY, posZ,
                                                    rotX, rotY, rotZ);
                    }
                }
            }
        }

        /// <summary>
        /// Same checks as UpdateReceived, then the animation code goes to that participant's
        /// opponent view.
        /// </summary>
        public void AnimationUpdateReceived(string senderId, int animationType)
        {
            if (MultiplayerReady)
            {
                if (_opponentScripts.ContainsKey(senderId))
                {
                    OpponentViewController ovController = _opponentScripts[senderId];
                    if (ovController != null)
                    {
                        ovController.SetPlayerAnimation(animationType);
                    }
                }
            }
        }

        /// <summary>
        /// Same checks as UpdateReceived, then the action code and target object id go to that
        /// participant's opponent view.
        /// </summary>
        public void ActionUpdateReceived(string senderId, int actionType, int targetObjectId)
        {
            if (MultiplayerReady)
            {
                if (_opponentScripts.ContainsKey(senderId))
                {
                    OpponentViewController ovController = _opponentScripts[senderId];
                    if (ovController != null)
                    {
                        ovController.SetPlayerAction(actionType, targetObjectId);
                    }
                }
            }
        }

        /// <summary>
        /// Unity's CharacterController callback on contact while moving. Walking into a "Tripwire"
        /// collider sets off its TripwireController.
        /// </summary>
        private void OnControllerColliderHit(ControllerColliderHit hit)
        {
            if (hit.collider.gameObject.tag == "Tripwire")
            {
                hit.collider.gameObject.GetComponent<TripwireController>().Explose(GameManager);
            }
        }

        /// <summary>
        /// The panels were created under the UI root, not under the player, so they are destroyed
        /// here with it. Panels never created, or already destroyed (such as the HUD after death),
        /// are skipped by the null checks.
        /// </summary>
        private void OnDestroy()
        {
            if (InventoryPanel != null)
            {
                Destroy(InventoryPanel.gameObject);
            }
            if (InventoryBoxPanel != null)
            {
                Destroy(InventoryBoxPanel.gameObject);
            }
            if (QuickslotsPanel != null)
            {
                Destroy(QuickslotsPanel.gameObject);
            }
            if (MainHud != null)
            {
                Destroy(MainHud.gameObject);
            }
            if (EquipmentPanel != null)
            {
                Destroy(EquipmentPanel.gameObject);
            }
        }
    }
}
