/*
 * Loads a panel prefab from Resources by its path, instantiates it under the first UI root and
 * returns its UiMenuPanel component. Subclasses override Init to read an optional parameter
 * dictionary and can override Hide. By default, Hide destroys the panel's game object.
 * ShowMainMenu runs Hide and then ShowPanel, so a panel replaces itself with the main menu.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.UI.MainMenuControllers
{
    public class UiMenuPanel : MonoBehaviour
    {
        public static string MainMenuPrefabPath = "Prefabs/UI/MainMenu/MainMenuPanel";
        public static string MultiplayerPanelPrefabPath = "Prefabs/UI/MainMenu/MultiplayerPanel";
        public static string OptionsPanelPrefabPath = "Prefabs/UI/MainMenu/OptionsPanel";
        public static string LoadingScreenPrefabPath = "Prefabs/UI/MainMenu/LoadingScreen";
        public static string EarnMoneyPanelPrefabPath = "Prefabs/UI/MainMenu/EarnMoneyPanel";
        public static string AboutPanelPrefabPath = "Prefabs/UI/MainMenu/AboutPanel";
        public static string WarningDialogPanelPrefabPath = "Prefabs/UI/MainMenu/WarningDialogPanel";
        public static string ConfirmDialogPanelPrefabPath = "Prefabs/UI/MainMenu/ConfirmDialogPanel";
        public static string SettingsScrollBarPrefabPath = "Prefabs/UI/MainMenu/SettingsScrollBar";
        
        public static UiMenuPanel ShowPanel(string panelPath)
        {
            var prefab = Resources.Load<GameObject>(panelPath);

            // The panel is parented to UIRoot.list[0], so at least one UIRoot must exist when this
            // runs.
            var panelObject = NGUITools.AddChild(UIRoot.list[0].gameObject, prefab);
            // This is null if the prefab has no UiMenuPanel component.
            var panel = panelObject.GetComponent<UiMenuPanel>();

            return panel;
        }

        public virtual void Init(Dictionary<string, object> param = null)
        {
        }

        public virtual void Hide()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// A Back button: this panel goes and the main menu panel comes back.
        /// </summary>
        protected void ShowMainMenu(GameObject go)
        {
            // Hide runs first, so a subclass override of Hide also runs before the main menu
            // appears.
            Hide();
            ShowPanel(MainMenuPrefabPath);
        }
    }
}
