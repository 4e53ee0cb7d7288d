/*
 * Plays a rewarded video for the level's double bonus. Awake subscribes to the shared ad object's
 * reward and close events and requests an ad, and OnDestroy removes both handlers again.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdLev : MonoBehaviour
{
    public RewardBasedVideoAd rewardBasedVideoAd;

    [SerializeField]
    string adUnitId;

    bool rewarded;

    void Awake()
    {
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;

        rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideoAd.OnAdClosed += HandleRewardBasedVideoClosed;

        rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }

    void OnDestroy()
    {
        rewardBasedVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideoAd.OnAdClosed -= HandleRewardBasedVideoClosed;
    }

    public void ShowGoogleVideoAd()
    {
        // Cleared for each showing, so a reward from an earlier showing cannot hide a skip.
        rewarded = false;
        rewardBasedVideoAd.Show();
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        rewarded = true;
        LevelTaskManager.instance.GetDoubleBonus();
    }

    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // A close with no reward since the last Show counts as a skip.
        if (!rewarded)
            LevelTaskManager.instance.OnAdSkip();
    }
}
