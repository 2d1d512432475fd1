/*
 * Shows a rewarded Unity Ads video when the attached object is clicked. A finished view runs the
 * callback given to Init and logs an analytics event; a failed or skipped view does nothing.
 */
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsController : MonoBehaviour
{
    public UILabel RewardLabel;
    public int Reward;

    private GameManager _gameManager;
    private System.Action _onFinished;

    void Start()
    {
        if (RewardLabel != null)
        {
            // The label shows the reward with a plus sign, so a Reward of 50 reads "+50".
            RewardLabel.text = "+" + Reward;
        }
        UIEventListener.Get(this.gameObject).onClick += OnAdsClick;
    }

    /// <summary>
    /// Call this before an ad can finish, because the Finished branch uses the GameManager without
    /// a null check.
    /// </summary>
    public void Init(GameManager gameManager, System.Action onFinished = null)
    {
        _gameManager = gameManager;
        _onFinished = onFinished;
    }

    private void OnAdsClick(GameObject go)
    {
        ShowRewardedAd();
    }

    public void ShowRewardedAd()
    {
        // When no ad is ready, the click is silently ignored and no callback is ever run.
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(null, options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    // The callback is optional: Init defaults it to null, and it runs only on a
                    // fully watched ad.
                    if (_onFinished != null)
                    {
                        _onFinished();
                    }
                    _gameManager.Analytics.LogEvent("ADS", " Unity ADS finished", "Unity ADS finished", 1);
                    break;
                }
            case ShowResult.Failed:
                {
                    break;
                }
            case ShowResult.Skipped:
                {
                    break;
                }
        }
    }
}
