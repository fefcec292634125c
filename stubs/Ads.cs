// Stand-in for the ad service: Google Mobile Ads' rewarded video (GoogleMobileAds.Api) and the
// CG_MediationHandler plug-in over it. No ad is served: a video asked for is loaded at once,
// showing it pays the reward and closes it, and an interstitial is only printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs { }

    public class RewardBasedVideoAd
    {
        internal bool loaded;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public bool IsLoaded() { return loaded; }

        internal void Show()
        {
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

public class CG_MediationHandler : MonoBehaviour
{
    public static CG_MediationHandler Instance;
    public GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo = new GoogleMobileAds.Api.RewardBasedVideoAd();

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        RequestRewardBasedVideo();
    }

    public void RequestRewardBasedVideo() { rewardBasedVideo.loaded = true; }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded()) rewardBasedVideo.Show();
    }

    public void ShowInterstitial() { Engine.Print("ad interstitial"); }
}
