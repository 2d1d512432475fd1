/*
 * Lets a slot machine object open and close its panel. Start finds the game manager by tag, gets
 * the panel from the display manager, initialises it and hides it. Use then toggles the panel and
 * Hide closes it, so both need Start to have run.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.UI.Environment;
using UnityEngine;

namespace Assets.Scripts.Models.Interactive
{
    /// <summary>
    /// Класс логики игрового автомата
    /// </summary>
    public class SlotMachineInteractive : MonoBehaviour, IBaseInteractive
    {
        public GameObject PanelPrefab;

        private SlotMachinePanel _panel;

        /// <summary>
        /// Класс игрового менеджера
        /// </summary>
        private GameManager _gameManager;

        /// <summary>
        /// A fixed localisation key; IsUsing always returns true.
        /// </summary>
        public string IsNotUsingLocalization
        {
            get { return "cant_use_on_other_island"; }
        }

        void Start()
        {
            _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();

            _panel = _gameManager.DisplayManager.ShowView(PanelPrefab) as SlotMachinePanel;
            _panel.Init(_gameManager);
            _panel.Hide();
        }

        public bool Use()
        {
            if (!_panel.IsShowing)
            {
                _panel.Show();
            }
            else
            {
                _panel.Hide();
            }
            return true;
        }

        public bool IsUsing()
        {
            return true;
        }

        public void Hide()
        {
            _panel.Hide();
        }
    }
}
