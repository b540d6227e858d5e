/*
 * Unity Ads: counts button presses toward an interstitial (indexAds, shown by showAdsthuong) and
 * shows rewarded ads, running the reward when the ad finishes.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public enum AdType
{
    __2xIncomeAds,
    __LoudSpeaker,
    __Market,
    __RainAds
}

public class AdsControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other code can reach the ads object only once its Awake has run.
    /// </summary>
    public static AdsControl Instance;
    public int indexAds;
    public string gameId;

    void Awake()
    {
        Instance = this;
        Advertisement.Initialize(gameId);
    }

    public void showAdsthuong()
    {
        // With full ads bought the method returns before resetting, so indexAds keeps its count.
        if (GameManager.Instance.dataConfig.buyFullAds)
        {
            return;
        }
        // The press counter restarts each time an interstitial is shown.
        indexAds = 0;
        Advertisement.Show("video");
    }

    /// <summary>
    /// The cast passes any int through, even one outside AdType's four members.
    /// </summary>
    public void showAdsRewarded(Action onFinish, int type)
    {
        showAdsRewarded(onFinish, (AdType)type);
    }

    public void showAdsRewarded(Action onFinish, AdType type)
    {
        // ShowAds is set before the ad plays, whatever its result turns out to be.
        GameManager.Instance.ShowAds = true;
        Advertisement.Show("rewardedVideo", new ShowOptions
        {
            resultCallback = result =>
            {
                // Skipped or failed ads neither raise countAds nor run the reward.
                if (result == ShowResult.Finished)
                {
                    GameManager.Instance.listGroundData.countAds++;
                    onFinish();
                }
            }
        });
    }
}
