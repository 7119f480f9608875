// Stand-in for the ironSource ads SDK's IronSource agent: ads are not rebuilt; loads and shows answer on the next frame through IronSourceEvents, all succeeding unless AdsFail is set, and every call is logged.
using System.Collections.Generic;
using UnityEngine;

public class IronSource
{
    static IronSource agent;

    /// <summary>Test setting: loads fail, no rewarded video is available and shows fail.</summary>
    public static bool AdsFail { get; set; }

    /// <summary>Ad units shown to the end, in order ("interstitial", "rewardedvideo").</summary>
    public static readonly List<string> ShownAds = new List<string>();

    /// <summary>True while a loaded banner is displayed.</summary>
    public static bool BannerVisible { get; private set; }

    bool interstitialReady;
    bool bannerLoaded;

    static IronSource()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        agent = null;
        AdsFail = false;
        ShownAds.Clear();
        BannerVisible = false;
    }

    public static IronSource Agent
    {
        get
        {
            if (agent == null)
            {
                agent = new IronSource();
            }
            return agent;
        }
    }

    public void init(string appKey, params string[] adUnits)
    {
        Debug.Log("[IronSource] init " + appKey + " " + string.Join(",", adUnits));
        foreach (string unit in adUnits)
        {
            if (unit == IronSourceAdUnits.REWARDED_VIDEO)
            {
                IronSourceEvents.RewardedVideoAvailabilityChanged(!AdsFail);
            }
        }
    }

    public void validateIntegration()
    {
        Debug.Log("[IronSource] validateIntegration");
    }

    /// <summary>
    /// The SDK passes pause and resume on to its native side, while this stub only logs them.
    /// </summary>
    public void onApplicationPause(bool isPaused)
    {
        Debug.Log("[IronSource] onApplicationPause " + isPaused);
    }

    public void loadInterstitial()
    {
        Debug.Log("[IronSource] loadInterstitial");
        if (AdsFail)
        {
            IronSourceEvents.InterstitialAdLoadFailed(IronSourceError.NoFill());
        }
        else
        {
            interstitialReady = true;
            IronSourceEvents.InterstitialAdReady();
        }
    }

    public void showInterstitial()
    {
        Debug.Log("[IronSource] showInterstitial");
        // An interstitial that is not ready is only logged here, while the SDK reports it through
        // its interstitial show-failed event.
        if (!interstitialReady || AdsFail)
        {
            Debug.Log("[IronSource] no interstitial to show");
            return;
        }
        interstitialReady = false;
        ShownAds.Add(IronSourceAdUnits.INTERSTITIAL);
        IronSourceEvents.InterstitialAdShown();
    }

    /// <summary>
    /// This answers true whenever AdsFail is off, even before init or any load, while the SDK
    /// answers true only once a rewarded video has loaded.
    /// </summary>
    public bool isRewardedVideoAvailable()
    {
        return !AdsFail;
    }

    public void showRewardedVideo()
    {
        Debug.Log("[IronSource] showRewardedVideo");
        if (AdsFail)
        {
            IronSourceEvents.RewardedVideoAdShowFailed(IronSourceError.NoFill());
            return;
        }
        ShownAds.Add(IronSourceAdUnits.REWARDED_VIDEO);
        IronSourceEvents.RewardedVideoAdShown(new IronSourcePlacement("DefaultRewardedVideo", "Virtual Item", 1));
    }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
        Debug.Log("[IronSource] loadBanner " + size + " " + position);
        if (AdsFail)
        {
            IronSourceEvents.BannerAdLoadFailed(IronSourceError.NoFill());
        }
        else
        {
            bannerLoaded = true;
            BannerVisible = true;
            IronSourceEvents.BannerAdLoaded();
        }
    }

    public void displayBanner()
    {
        Debug.Log("[IronSource] displayBanner");
        BannerVisible = bannerLoaded;
    }

    public void hideBanner()
    {
        Debug.Log("[IronSource] hideBanner");
        BannerVisible = false;
    }
}
