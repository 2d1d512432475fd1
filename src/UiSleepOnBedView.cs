/*
 * Runs a bed window whose save-and-exit button saves progress and returns to the main menu scene.
 * Before loading that scene it destroys the UI views under the first UIRoot, the player's main HUD
 * and the DontDestroyObject. The close button only destroys this window.
 */
using Assets.Scripts.Controllers;
using UnityEngine;
using Random = UnityEngine.Random;

public class UiSleepOnBedView : Assets.Scripts.UI.UIView
{
    public GameObject CloseWindowButton;
    public GameObject SaveAndExitButton;


    public override void Init(GameManager gameManager)
    {
        base.Init(gameManager);
        UIEventListener.Get(SaveAndExitButton).onClick += SaveAndExitButtonClicked;
        UIEventListener.Get(CloseWindowButton).onClick += CloseWindow;
    }

    private void SaveAndExitButtonClicked(GameObject go)
    {
        GameManager.SaveProgress(true, true);
        OnExitClicked();
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, so this method runs to its last line. The true
    /// argument also gathers inactive views.
    /// </summary>
    private void OnExitClicked()
    {
        Assets.Scripts.UI.UIView[] panels = UIRoot.list[0].GetComponentsInChildren<Assets.Scripts.UI.UIView>(true);
        for (int i = 0; i < panels.Length; i++)
        {
            Destroy(panels[i].gameObject);
        }

        if (GameManager.Player.MainHud != null)
            Destroy(GameManager.Player.MainHud.gameObject);

        var dontDestr = FindObjectOfType<DontDestroyObject>();
        if (dontDestr != null)
            Destroy(dontDestr.gameObject);

        Application.LoadLevel("MainMenuScene");
        CloseWindow(null);
    }

    private void CloseWindow(GameObject go)
    {
        Destroy(this.gameObject);
    }
}
