/*
 * A boat that shows a BoatPanel set to IslandName when used. The panel is built once by a
 * coroutine at start, then hidden and reused by each Use.
 */
using System.Collections;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.Interactive;
using UnityEngine;


public class BoatInteractive : MonoBehaviour, IBaseInteractive
{
    public GameObject BoatPanel;
    public string IslandName;
    public string IsNotUsingLocalization
    {
        get { return "cant_use_on_other_island"; }
    }

    private GameManager _gameManager;
    private BoatPanel _boatPanel;

    /// <summary>
    /// Always reports the boat as in use.
    /// </summary>
    public bool IsUsing()
    {
        return true;
    }

    public void Hide()
    {
    }

    public bool Use()
    {
        // Use is refused on another player's islands, as flagged through PlayerPrefbsManager.
        if (PlayerPrefbsManager.IsTrue("AnotherPlayerIslands"))
        {
            return false;
        }
        if (_boatPanel != null)
        {
            _boatPanel.Show();
        }
        return true;
    }

    private void Start()
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// The panel is built after a 1.7 s delay plus a frame, then hidden. Use() before then shows
    /// nothing.
    /// </summary>
    private IEnumerator Init()
    {
        yield return new WaitForSeconds(1.7f);
        _gameManager = FindObjectOfType<GameManager>();
        yield return new WaitForEndOfFrame();
        // The view is shown in order to create it, bound to the game manager and this boat's
        // island, then hidden until Use shows it again.
        _boatPanel = _gameManager.DisplayManager.ShowView(BoatPanel, null) as BoatPanel;
        _boatPanel.Init(_gameManager);
        _boatPanel.SetIsland(IslandName);
        _boatPanel.Hide();
    }
}
