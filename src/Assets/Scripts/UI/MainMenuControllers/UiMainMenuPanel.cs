/*
 * Wires the menu's four buttons in Start, each assignment replacing any earlier click handler.
 * Play hides the menu, sets the AnotherPlayerIslands preference to 0 and loads the scene saved as
 * LastIsland, or SmallIsland if none was saved. The other buttons hide the menu and show the panel
 * at their prefab path.
 */
using UnityEngine;

namespace Assets.Scripts.UI.MainMenuControllers
{
    /// <summary>
    /// The main menu: Play goes back to the player's own last island; the other buttons open their panels.
    /// </summary>
    public class UiMainMenuPanel : UiMenuPanel
    {
        public GameObject PlayButton;
        public GameObject MultiplayerButton;
        public GameObject OptionsButton;
        public GameObject AboutButton;

        void Start()
        {
            UIEventListener.Get(PlayButton).onClick = PlayButtonClicked;
            UIEventListener.Get(MultiplayerButton).onClick = go => OpenPanel(MultiplayerPanelPrefabPath);
            UIEventListener.Get(OptionsButton).onClick = go => OpenPanel(OptionsPanelPrefabPath);
            UIEventListener.Get(AboutButton).onClick = go => OpenPanel(AboutPanelPrefabPath);
        }

        private void PlayButtonClicked(GameObject go)
        {
            Hide();
            PlayerPrefs.SetInt("AnotherPlayerIslands", 0);
            Application.LoadLevel(PlayerPrefs.GetString("LastIsland", "SmallIsland"));
        }

        private void OpenPanel(string panelPath)
        {
            Hide();
            ShowPanel(panelPath);
        }
    }
}
