using System.Collections;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Interactive;
using UnityEngine;

/// <summary>
/// Класс логики портала
/// </summary>
public class PortalInteractive : MonoBehaviour, Assets.Scripts.Models.Interactive.IBaseInteractive
{
    public GameObject PortalPanel;

    /// <summary>
    /// Класс игрового менеджера
    /// </summary>
    private GameManager _gameManager;

    /// <summary>
    /// Панель портала
    /// </summary>
    private PortalPanel _portalPanel;

    public string IslandName;

    public string IsNotUsingLocalization
    {
        get { return "cant_use_on_other_island"; }
    }

    public bool IsUsing()
    {
        return true;
    }

    public void Hide()
    {

    }

    /// <summary>
    /// The portal cannot be used while the player is on another player's island. In that case the
    /// caller shows IsNotUsingLocalization.
    /// </summary>
    public bool Use()
    {
        if (PlayerPrefbsManager.IsTrue("AnotherPlayerIslands"))
        {
            return false;
        }
        if (_portalPanel != null)
        {
            _portalPanel.Show();
        }
        return true;
    }

    void Start()
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// The panel is set up after a delay, so _portalPanel stays null for the first 1.5 seconds plus
    /// one frame. Calling Use in that time shows nothing.
    /// </summary>
    IEnumerator Init()
    {
        yield return new WaitForSeconds(1.5f);
        _gameManager = FindObjectOfType<GameManager>();
        
        yield return new WaitForEndOfFrame();    
        _portalPanel = _gameManager.DisplayManager.ShowView(PortalPanel) as PortalPanel;
        _portalPanel.Init(_gameManager);
        _portalPanel.SetIsland(IslandName);
        _portalPanel.Hide();
    }
}
