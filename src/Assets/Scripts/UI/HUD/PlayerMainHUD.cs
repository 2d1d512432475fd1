/*
 * Ties the HUD's widgets to the player and the game. Init must run before the first tap and before
 * Update shows any stats. It subscribes each button's press or click to a handler on the given
 * PlayerViewController or to a local method, builds the craft panel under this object, and starts
 * with the ammo, construction and rotate controls hidden. Update then copies the player's five
 * vital values into their labels every frame, rounded to whole numbers. The other public methods
 * show or hide parts of the HUD or the player's inventory panels.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.UI.Craft;
using UnityEngine;

namespace Assets.Scripts.UI.HUD
{
    /// <summary>
    /// The in-game HUD: vital stats, the message line, the crosshair label, the action buttons,
    /// the quick slots and the craft panel. Its buttons reach the player's handlers.
    /// </summary>
    public class PlayerMainHUD : MonoBehaviour
    {
        public InfoLog InfoLog;
        public UILabel InteractionLabel;
        public UseButtonView UseButton;
        public UISprite BloodEffectSprite;
        public UISprite PoisoningEffectSprite;
        public GameObject CurrentAmmoObject;
        public CraftPanel CraftPanel;
        public CraftController CraftController;

        public GameObject StatsView;
        public UILabel HealthLabel;
        public UILabel HungerLabel;
        public UILabel ThirstLabel;
        public UILabel EnergyLabel;
        public UILabel OxygenLabel;

        public GameObject RightButtons;
        public GameObject JumpButton;
        public GameObject SprintButton;
        public GameObject AttackButton;
        public GameObject InventoryButton;
        public GameObject EquipmentButton;
        public GameObject StatsButton;
        public GameObject CraftButton;
        public GameObject HelpButton;
        public GameObject MultiplayerButton;
        public GameObject RespawnButton;

        public GameObject ConstructionHelpButtons;
        public GameObject ConstructionUpButton;
        public GameObject ConstructionDownButton;
        public GameObject RotateButtons;
        public GameObject RotateLeftButton;
        public GameObject RotateRightButton;

        /// <summary>
        /// Found by object name in Init; stays null when the scene has no object named
        /// WorldController.
        /// </summary>
        public WorldController WorldController { get; private set; }

        private PlayerViewController _player;
        private UIView _multiplayerView;

        public void Init(GameManager gameManager, PlayerViewController player)
        {
            _player = player;
            var world = GameObject.Find("WorldController");
            WorldController = world == null ? null : world.GetComponent<WorldController>();

            // NGUI's onPress reports both the press and the release, so use, sprint and attack act
            // while held; onClick fires once a tap, and the attack button gets both.
            UIEventListener.Get(UseButton.gameObject).onPress += player.UseButtonPressed;
            UIEventListener.Get(JumpButton).onClick += player.JumpButtonClicked;
            UIEventListener.Get(SprintButton).onPress += player.SprintButtonPressed;
            UIEventListener.Get(AttackButton).onPress += player.AttackButtonPressed;
            UIEventListener.Get(AttackButton).onClick += player.AttackButtonClicked;
            UIEventListener.Get(InventoryButton).onClick += player.InventoryButtonClicked;
            UIEventListener.Get(EquipmentButton).onClick += player.EquipmentButtonClicked;
            UIEventListener.Get(StatsButton).onClick += player.StatsButtonClicked;
            UIEventListener.Get(CraftButton).onClick += OnCraftButtonClick;
            // Every tap calls ShowView and Init again, unlike the multiplayer view, which is built
            // once.
            UIEventListener.Get(HelpButton).onClick += go => gameManager.DisplayManager.ShowView("Prefabs/UI/HelperScreen").Init(gameManager);
            UIEventListener.Get(MultiplayerButton).onClick += go => ShowMultiplayerView(gameManager);
            UIEventListener.Get(RespawnButton).onClick += go => player.Respawn();
            // Each tap moves the placement height by one unit; no bound is applied here.
            UIEventListener.Get(ConstructionUpButton).onClick += go => _player.ConstructionHeightMod += 1f;
            UIEventListener.Get(ConstructionDownButton).onClick += go => _player.ConstructionHeightMod -= 1f;
            // The turn is 45 degrees around the vertical axis per tap, so eight taps make a full
            // turn.
            UIEventListener.Get(RotateLeftButton).onClick += go => RotatePlacement(-45f);
            UIEventListener.Get(RotateRightButton).onClick += go => RotatePlacement(45f);

            CraftController.Init(gameManager);
            // Replaces any panel assigned in the inspector with the one ShowView creates under
            // this HUD; the panel gets both the game manager and the player, then stays hidden
            // until the craft button is tapped.
            CraftPanel = (CraftPanel)gameManager.DisplayManager.ShowView("Prefabs/UI/CraftPanel", gameObject);
            CraftPanel.Init(gameManager);
            CraftPanel.Init(player);
            CraftPanel.Hide();

            // Ammo, construction and rotate controls start hidden; the Enable methods turn the
            // last two on again.
            CurrentAmmoObject.SetActive(false);
            EnableConstructionHelpButtons(false);
            EnableRotateButtons(false);
        }

        private void Update()
        {
            // Before Init there is no player, so the labels keep their old text.
            if (_player == null)
            {
                return;
            }
            // Mathf.RoundToInt rounds halves to even, so a health of 2.5 shows as 2 and 3.5 as 4.
            HealthLabel.text = Mathf.RoundToInt(_player.Health).ToString();
            HungerLabel.text = Mathf.RoundToInt(_player.Hunger).ToString();
            ThirstLabel.text = Mathf.RoundToInt(_player.Thirst).ToString();
            EnergyLabel.text = Mathf.RoundToInt(_player.Energy).ToString();
            OxygenLabel.text = Mathf.RoundToInt(_player.O2Level).ToString();
        }

        /// <summary>
        /// Shows or hides the stats.
        /// </summary>
        public void ToggleView()
        {
            StatsView.SetActive(!StatsView.activeSelf);
        }

        public void ShowInventory(bool withEquipment = true)
        {
            _player.ShowInventory(withEquipment);
        }

        public void HideInventory()
        {
            // Both panels are hidden, whichever of them ShowInventory opened.
            _player.InventoryPanel.Hide();
            _player.EquipmentPanel.Hide();
        }

        public void SetActiveRightButtons(bool active)
        {
            RightButtons.SetActive(active);
        }

        public void EnableConstructionHelpButtons(bool enable)
        {
            ConstructionHelpButtons.SetActive(enable);
        }

        public void EnableRotateButtons(bool enable)
        {
            RotateButtons.SetActive(enable);
        }

        private void OnCraftButtonClick(GameObject go)
        {
            if (CraftPanel.IsShowing)
            {
                CraftPanel.Hide();
            }
            else
            {
                CraftPanel.Show();
            }
        }

        // The multiplayer view is built once; later taps show it again.
        private void ShowMultiplayerView(GameManager gameManager)
        {
            // A view destroyed since then compares equal to null under Unity's rules, so the next
            // tap builds and initialises a new one.
            if (_multiplayerView == null)
            {
                _multiplayerView = gameManager.DisplayManager.ShowView("Prefabs/UI/IngameMultiplayerPanel");
                _multiplayerView.Init(gameManager);
            }
            else
            {
                _multiplayerView.Show();
            }
        }

        private void RotatePlacement(float angle)
        {
            // With nothing being placed, the rotate buttons do nothing.
            if (_player.CurrentGroundPlacementObject != null)
            {
                _player.CurrentGroundPlacementObject.transform.Rotate(new Vector3(0f, angle, 0f));
            }
        }
    }
}
