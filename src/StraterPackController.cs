/*
 * Offers a starter pack unless the PlayerPrefs key "starter_pack" is at least 1, in which case the
 * object disables itself. Otherwise it waits briefly, has the display manager create the panel,
 * waits until the end of the frame, then initializes and hides it. Only after that does OpenButton
 * get a handler that shows the panel. A purchase of "starter_pack" disables this controller's
 * object.
 */
using Assets.Scripts.Controllers;
using Soomla.Store;
using System.Collections;
using UnityEngine;

public class StraterPackController : MonoBehaviour
{
    public GameObject OpenButton;
    public GameObject StarterPackViewPrefab;

    private GameManager _gameManager;
    private StarterPackPanel _starterPackView;

    private void Start()
    {
        StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        if (PlayerPrefs.GetInt("starter_pack", 0) >= 1)
        {
            gameObject.SetActive(false);
            yield break;
        }

        _gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        // With HasHackTools set, setup stops here, so no panel is created and OpenButton does
        // nothing.
        if (_gameManager.HasHackTools) yield break;

        yield return new WaitForSeconds(.2f);
        _starterPackView = _gameManager.DisplayManager.ShowView(StarterPackViewPrefab, null) as StarterPackPanel;
        yield return new WaitForEndOfFrame();
        _starterPackView.Init(_gameManager);
        _starterPackView.Hide();

        UIEventListener.Get(OpenButton).onClick += OpenDialog;

        StoreEvents.OnMarketPurchase += OnMarketPurchase;
    }

    private void OnMarketPurchase(PurchasableVirtualItem arg1, string arg2, System.Collections.Generic.Dictionary<string, string> arg3)
    {
        switch (arg1.ItemId)
        {
            case "starter_pack":
                gameObject.SetActive(false);
                break;
        }
    }

    private void OpenDialog(GameObject go)
    {
        _starterPackView.Show();
    }

    private void OnDestroy()
    {
        StoreEvents.OnMarketPurchase -= OnMarketPurchase;
    }
}
