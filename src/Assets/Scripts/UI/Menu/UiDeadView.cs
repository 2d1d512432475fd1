/*
 * Gives the death view a load-last-save action. It clears the game manager's submanagers and
 * destroys every UIView under the first UI root and the player's main HUD, if one exists. It then
 * sets the AnotherPlayerIslands preference to 0 and reloads the level stored as LastIsland,
 * falling back to SmallIsland when none is saved.
 */
using UnityEngine;
using Assets.Scripts.Controllers;

namespace Assets.Scripts.UI.Menu
{
    public class UiDeadView : UIView
    {
        public GameObject LoadLastSaveButton;

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);

            UIEventListener.Get(LoadLastSaveButton).onClick += OnLoadClicked;
        }

        void OnLoadClicked(GameObject go)
        {
            GameManager.ClearAllSubmanagers();
            var views = UIRoot.list[0].GetComponentsInChildren<UIView>();
            foreach (var view in views)
            {
                Destroy(view.gameObject);
            }
            if (GameManager.Player.MainHud != null)
            {
                Destroy(GameManager.Player.MainHud.gameObject);
            }
            PlayerPrefs.SetInt("AnotherPlayerIslands", 0);

            Application.LoadLevel(PlayerPrefs.GetString("LastIsland", "SmallIsland"));
            CloseWindow(null);
        }

        private void CloseWindow(GameObject go)
        {
            Destroy(gameObject);
        }
    }
}
