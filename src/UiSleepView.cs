/*
 * Sleep window whose exit button depends on the "AnotherPlayerIslands" preference. A value of 1
 * labels it as exit and shows the leave-progress warning; any other value labels it as save. Exit
 * destroys all UI views, the main HUD and the DontDestroyObject, then loads the main menu scene.
 * The window closes by destroying its own object, either from the close button or once player
 * energy exceeds 2.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Menu;
using UnityEngine;

public class UiSleepView : UIView
{
    public GameObject CloseWindowButton;
    public GameObject SaveAndExitButton;
    public GameObject OpenShopButton;
    public UILabel SaveExitLabel;
    public UILabel LeaveProgressLabel;
    private bool _isAnotherIslands;

    public override void Init(GameManager gameManager)
    {
        base.Init(gameManager);

        _isAnotherIslands = PlayerPrefs.GetInt("AnotherPlayerIslands", 0) == 1;
        SaveExitLabel.text = Localization.Get(_isAnotherIslands ? "menu-exit" : "menu-save_game");
        LeaveProgressLabel.enabled = _isAnotherIslands;

        UIEventListener.Get(CloseWindowButton).onClick += CloseWindow;
        UIEventListener.Get(SaveAndExitButton).onClick += SaveAndExitButtonClicked;
        UIEventListener.Get(OpenShopButton).onClick += OpenShopButtonClicked;
    }

    private void SaveAndExitButtonClicked(GameObject go)
    {
        // Progress is saved and announced only for the player's own islands; the other-islands
        // case exits without saving.
        if (!_isAnotherIslands)
        {
            GameManager.SaveProgress(false, false);
            GameManager.Player.MainHud.InfoLog.ShowText("Game saved", -1f, InfoLogTextColor.Green);
        }

        OnExitClicked();
    }

    private void OpenShopButtonClicked(GameObject go)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/UI/IngameShopPanel");
        // A new shop panel is added under the first UIRoot and initialized with this view's
        // GameManager.
        NGUITools.AddChild(UIRoot.list[0].gameObject, prefab).GetComponent<UiIngameShopView>().Init(GameManager);
    }

    private void OnExitClicked()
    {
        // Passing true includes inactive children, so hidden views are destroyed as well.
        UIView[] views = UIRoot.list[0].GetComponentsInChildren<UIView>(true);
        foreach (var view in views)
        {
            Destroy(view.gameObject);
        }
        if (GameManager.Player.MainHud != null)
        {
            Destroy(GameManager.Player.MainHud.gameObject);
        }
        var obj = FindObjectOfType<DontDestroyObject>();
        Destroy(obj.gameObject);
        Application.LoadLevel("MainMenuScene");

        CloseWindow(null);
    }

    private void Update()
    {
        if (GameManager.Player.Energy > 2)
        {
            CloseWindow(null);
        }
    }

    private void CloseWindow(GameObject go)
    {
        Destroy(gameObject);
    }
}
