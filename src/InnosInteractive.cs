/*
 * Gives a scene object an interaction that opens its panel. Start launches a coroutine that waits
 * two seconds, finds the game manager, creates the panel through the display manager, then
 * initializes and hides it. Use shows the panel once it exists. IsUsing always returns true, and
 * Hide does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using UnityEngine;

public class InnosInteractive : MonoBehaviour, Assets.Scripts.Models.Interactive.IBaseInteractive
{
    public GameObject InnosPanel;

    private GameManager _gameManager;
    private InnosPanel _innosPanel;
    
    public string IsNotUsingLocalization
    {
        get { return null; }
    }

    public bool IsUsing()
    {
        return true;
    }

    public void Hide()
    {
        
    }

    public bool Use()
    {
        if (_innosPanel != null)
        {
            _innosPanel.Show();
        }
        return true;
    }

    void Start()
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// _innosPanel is set only after the two-second wait and one more frame; Use before then shows
    /// nothing.
    /// </summary>
    IEnumerator Init()
    {
        yield return new WaitForSeconds(2);
        _gameManager = FindObjectOfType<GameManager>();
        // The panel is created only after the frame that finds the game manager has ended.
        yield return new WaitForEndOfFrame();
        _innosPanel = _gameManager.DisplayManager.ShowView( InnosPanel ) as InnosPanel;
        _innosPanel.Init( _gameManager );
        _innosPanel.Hide();
    }
}
