// Stand-in for the ironSource ads SDK's IronSourceEvents: the SDK's static callback events, delivered on the next frame by an "IronSourceEvents" object, as the native SDK answers later.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The SDK's IronSourceEvents also raises events this stub lacks, such as interstitial
/// show-succeeded and show-failed, and rewarded-video opened and ended.
/// </summary>
public class IronSourceEvents : MonoBehaviour
{
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    public static event Action onInterstitialAdReadyEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;
    public static event Action onInterstitialAdRewardedEvent;

    public static event Action onBannerAdLoadedEvent;
    public static event Action<IronSourceError> onBannerAdLoadFailedEvent;
    public static event Action onBannerAdClickedEvent;
    public static event Action onBannerAdScreenPresentedEvent;
    public static event Action onBannerAdScreenDismissedEvent;
    public static event Action onBannerAdLeftApplicationEvent;

    static IronSourceEvents runner;
    static readonly List<Action> pending = new List<Action>();

    static IronSourceEvents()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        onRewardedVideoAvailabilityChangedEvent = null;
        onRewardedVideoAdStartedEvent = null;
        onRewardedVideoAdRewardedEvent = null;
        onRewardedVideoAdClosedEvent = null;
        onRewardedVideoAdShowFailedEvent = null;
        onInterstitialAdReadyEvent = null;
        onInterstitialAdLoadFailedEvent = null;
        onInterstitialAdOpenedEvent = null;
        onInterstitialAdClosedEvent = null;
        onInterstitialAdRewardedEvent = null;
        onBannerAdLoadedEvent = null;
        onBannerAdLoadFailedEvent = null;
        onBannerAdClickedEvent = null;
        onBannerAdScreenPresentedEvent = null;
        onBannerAdScreenDismissedEvent = null;
        onBannerAdLeftApplicationEvent = null;
        pending.Clear();
        runner = null;
    }

    void Update()
    {
        if (pending.Count == 0)
        {
            return;
        }
        Action[] due = pending.ToArray();
        pending.Clear();
        foreach (Action callback in due)
        {
            callback();
        }
    }

    static void Post(Action callback)
    {
        if (!runner)
        {
            GameObject go = new GameObject("IronSourceEvents");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<IronSourceEvents>();
        }
        pending.Add(callback);
    }

    internal static void RewardedVideoAvailabilityChanged(bool available)
    {
        Post(() => onRewardedVideoAvailabilityChangedEvent?.Invoke(available));
    }

    internal static void RewardedVideoAdShown(IronSourcePlacement placement)
    {
        // Started, rewarded and closed all run in one frame here, while the SDK raises them over
        // the ad's playback and the user closing it.
        Post(() =>
        {
            onRewardedVideoAdStartedEvent?.Invoke();
            onRewardedVideoAdRewardedEvent?.Invoke(placement);
            onRewardedVideoAdClosedEvent?.Invoke();
        });
    }

    internal static void RewardedVideoAdShowFailed(IronSourceError error)
    {
        Post(() => onRewardedVideoAdShowFailedEvent?.Invoke(error));
    }

    internal static void InterstitialAdReady()
    {
        Post(() => onInterstitialAdReadyEvent?.Invoke());
    }

    internal static void InterstitialAdLoadFailed(IronSourceError error)
    {
        Post(() => onInterstitialAdLoadFailedEvent?.Invoke(error));
    }

    internal static void InterstitialAdShown()
    {
        // The interstitial opens and closes in one frame here, not when the user dismisses it.
        Post(() =>
        {
            onInterstitialAdOpenedEvent?.Invoke();
            onInterstitialAdClosedEvent?.Invoke();
        });
    }

    internal static void BannerAdLoaded()
    {
        Post(() => onBannerAdLoadedEvent?.Invoke());
    }

    internal static void BannerAdLoadFailed(IronSourceError error)
    {
        Post(() => onBannerAdLoadFailedEvent?.Invoke(error));
    }
}
