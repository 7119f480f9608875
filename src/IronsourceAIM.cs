/*
 * Wraps the ironSource SDK for rewarded video, interstitial and banner ads. Init attaches handlers
 * to IronSourceEvents, starts the three ad units, and loads an interstitial and a banner. The SDK
 * event handlers keep availability flags, which ShowInterstitial and ShowVideoReward read before
 * showing anything. Callers pass a DoSomethingOnCloseAds delegate, which is stored and run later
 * from the close or reward handler. securityFlag is set when a rewarded video starts showing and
 * is cleared on reward, failure or close. bannerActive and firstLoad let ShowBanner and HideBanner
 * calls made before the first banner load take effect once it loads.
 */
using UnityEngine;

public class IronsourceAIM : MonoBehaviour
{
	const string appID = "YOUR_IRONSOURCE_APP_KEY";

	/// <summary>
	/// Wanted banner visibility. BannerAdLoadedEvent hides a freshly loaded banner when this is
	/// false, so a HideBanner call made before the load finished still holds.
	/// </summary>
	private bool bannerActive;

	/// <summary>
	/// Set by the ready event and cleared when an interstitial opens, so a single loaded
	/// interstitial is shown at most once.
	/// </summary>
	private bool isInterstitialAvailable;
	private bool isVideoRewardAvailable;
	private bool initialize;

    /// <summary>
    /// Run by both reward handlers, and only on a reward, not when a rewarded video fails or closes
    /// without one.
    /// </summary>
    public DoSomethingOnCloseAds lastDoSomethingOnCloseAdsVideoRewarded;
    /// <summary>
    /// Set by ShowInterstitial and run from OnInterstitialAdClosedEvent.
    /// </summary>
    public DoSomethingOnCloseAds lastDoSomethingOnCloseAdsVideo;

    bool isInitialized;
	public void Init()
	{
		// Guards against a second run, since each += in SuscribeToEvents would add the handler
		// again and make it fire twice per event.
		if(!isInitialized)
		{
			isInitialized = true;

			// Handlers are attached before the SDK is started, so they are in place for any event
			// it raises after that.
			SuscribeToEvents();
			
			IronSource.Agent.init(appID, IronSourceAdUnits.REWARDED_VIDEO);
			IronSource.Agent.init (appID, IronSourceAdUnits.INTERSTITIAL);
			IronSource.Agent.init (appID, IronSourceAdUnits.BANNER);
			
			IronSource.Agent.validateIntegration();

			RequestInterstitial();
			RequestBanner();
            // A banner load was just requested to show; HideBanner may still set this false before
            // BannerAdLoadedEvent arrives.
            bannerActive = true;
		}
	}
	void SuscribeToEvents()
	{
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += OnRewardedVideoAdStartedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosedEvent;

		IronSourceEvents.onInterstitialAdRewardedEvent += OnInterstitialAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedFailed;
		IronSourceEvents.onInterstitialAdReadyEvent += OnInterstitialAdReadyEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += OnInterstitialAdClosedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent += OnInterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent += OnInterstitialAdFailedEvent;

		IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
		IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
		IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
		IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
		IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
		IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
	}
	void OnApplicationPause(bool pause)
	{
		// Forwards Unity's pause and resume to the SDK.
		IronSource.Agent.onApplicationPause(pause);
	}
	/************* Banner API *************/
	void BannerAdLoadedEvent ()
	{
        Debug.Log ("IRONSOURCE BannerAdLoadedEvent");
        Debug.Log ("IRONSOURCE bannerActive --> " + bannerActive);
        // From now on ShowBanner re-displays the loaded banner instead of requesting a new one,
        // and HideBanner really hides it.
        firstLoad = true;

        if (!bannerActive)
        {
        Debug.Log ("IRONSOURCE We have to hide banner!");
            HideBanner ();
        }
	}
	bool firstLoad;
	//Invoked once the banner has attempted to load
	void BannerAdLoadFailedEvent (IronSourceError error)
	{
		Debug.Log ("IRONSOURCE BannerAdLoadFailedEvent - " + error.getDescription());
	}
	//Invoked when end user clicks on the banner ad
	void BannerAdClickedEvent ()
	{
		Debug.Log ("IRONSOURCE BannerAdClickedEvent");
	}
	//Notifies the presentation of a full screen content following user click
	void BannerAdScreenPresentedEvent ()
	{
		Debug.Log ("IRONSOURCE BannerAdScreenPresentedEvent");
	}
	//Notifies the presented screen has been dismissed
	void BannerAdScreenDismissedEvent ()
	{
		Debug.Log ("IRONSOURCE BannerAdScreenDismissedEvent");
	}
	//Invoked when the user leaves the app
	void BannerAdLeftApplicationEvent ()
	{
		Debug.Log ("IRONSOURCE BannerAdLeftApplicationEvent");
	}
	/************* Interstitial API *************/
	//Loads the interstitial ad
	void RequestInterstitial()
	{
		IronSource.Agent.loadInterstitial();
	}
	void RequestBanner()
	{
		IronSource.Agent.loadBanner(IronSourceBannerSize.SMART_BANNER, IronSourceBannerPosition.BOTTOM);
	}
	void OnInterstitialAdReadyEvent()
	{
		Debug.Log ("IRONSOURCE OnInterstitialAdReadyEvent");

		isInterstitialAvailable = true;
	}
	void OnInterstitialAdFailedEvent(IronSourceError error) 
	{
		Debug.Log ("IRONSOURCE OnInterstitialAdFailedEvent "+error);
	}
	void OnInterstitialAdClosedEvent()
	{
		Debug.Log ("IRONSOURCE OnInterstitialAdClosedEvent");

        if (lastDoSomethingOnCloseAdsVideo != null)
        {
            lastDoSomethingOnCloseAdsVideo();
        }

		// Loads the next interstitial right away. isInterstitialAvailable stays false until
		// OnInterstitialAdReadyEvent fires again.
		RequestInterstitial();
	}
	void OnInterstitialAdOpenedEvent()
	{
		Debug.Log ("IRONSOURCE OnInterstitialAdOpenedEvent");

		isInterstitialAvailable = false;
	}
	/************* RewardedVideo API *************/
	void OnRewardedVideoAvailabilityChangedEvent(bool available)
	{
		Debug.Log ("IRONSOURCE OnRewardedVideoAvailabilityChangedEvent");
		isVideoRewardAvailable = available;
	}
	void OnInterstitialAdRewardedEvent()
	{
		Debug.Log ("IRONSOURCE OnInterstitialAdRewardedEvent");

		// The reward animation plays only if a GUIWdCreditStoreController is in the scene; Unity's
		// bool check on the result skips it when none is found.
		GUIWdCreditStoreController currencyStore = UnityEngine.Object.FindObjectOfType<GUIWdCreditStoreController>();
		
		if (currencyStore)
		{
			currencyStore.RewardAnimation();
		}

        if (lastDoSomethingOnCloseAdsVideoRewarded != null)
        {
            lastDoSomethingOnCloseAdsVideoRewarded();
        }

		// Restarts the timer that gates automatic ads, so no automatic ad follows straight after a
		// reward.
		ManagerAdsChronometer.instance.chrono.Reload();
		// Releases the lock set in ShowVideoReward, as a failed or closed video also does.
		securityFlag = false;
	}
	void OnRewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
		Debug.Log ("IRONSOURCE OnRewardedVideoAdRewardedEvent: " + placement);

		GUIWdCreditStoreController currencyStore = UnityEngine.Object.FindObjectOfType<GUIWdCreditStoreController>();
		
		if (currencyStore)
		{
			currencyStore.RewardAnimation();
		}

        if (lastDoSomethingOnCloseAdsVideoRewarded != null)
        {
            lastDoSomethingOnCloseAdsVideoRewarded();
        }

		ManagerAdsChronometer.instance.chrono.Reload();
		// Unlocks ShowVideoReward for the next rewarded video.
		securityFlag = false;
	}
	void OnRewardedFailed (IronSourceError error)
	{
		Debug.Log ("IRONSOURCE OnRewardAdFailedEvent "+error);
		securityFlag = false;
		// A failed show does not run the stored rewarded callback; ManagerAds.OnAdsFailed
		// subscribers are told about the failure instead.
		ManagerAds.LaunchAdsFailed();
	}
	void OnRewardedVideoAdStartedEvent()
	{
		Debug.Log ("IRONSOURCE OnRewardedVideoAdStartedEvent");

		// Cleared as soon as playback starts, so a second show is refused until the SDK reports
		// availability again.
		isVideoRewardAvailable = false;
	}
	void OnRewardedVideoAdClosedEvent()
	{
		Debug.Log ("IRONSOURCE OnRewardedVideoAdClosedEvent");
		// Asks the SDK directly on close rather than waiting for the next availability event.
		isVideoRewardAvailable = IronSource.Agent.isRewardedVideoAvailable();
		securityFlag = false;
	}
	/// <summary>
	/// Lock against overlapping rewarded shows. Set in ShowVideoReward and cleared by the reward,
	/// failure and close handlers.
	/// </summary>
	bool securityFlag;

	public bool IsVideoRewardAvailable()
	{
		return isVideoRewardAvailable;
	}
	public bool IsInterstitialAvailable()
	{
		return isInterstitialAvailable;
	}
    
    /// <summary>
    /// Runs the callback when the shown interstitial closes, or at once when none is shown.
    /// </summary>
    public void ShowInterstitial(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        // The callback is stored before any check. If nothing is shown it runs once below, and the
        // stored copy only runs on a later close.
        lastDoSomethingOnCloseAdsVideo = doSomethingOnCloseAds;
        if (AdsPlayerManager.instance.haveIntersticialAds || ManagerAds.debugFlagToShowAds)
        {
            if (IsInterstitialAvailable())
            {
                Debug.Log(TAG + "Showing video..");
                lastDoSomethingOnCloseAdsVideo = doSomethingOnCloseAds;
                IronSource.Agent.showInterstitial();
                return;
            }
        }
        else
        {
            Debug.LogError("No tenemos videos");
        }
        // Reached when the player has no interstitial entitlement and the debug flag is off, or
        // when no interstitial is loaded. Either way the action continues at once.
        if (doSomethingOnCloseAds != null)
            doSomethingOnCloseAds();
    }

    public void ShowVideoReward(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        Debug.Log(TAG + "Loading incentive video..");

        // Stored even when the show is skipped below, and no callback runs here in that case.
        lastDoSomethingOnCloseAdsVideoRewarded = doSomethingOnCloseAds;

        // securityFlag blocks a second show while a video is running.
        if(IsVideoRewardAvailable() && !securityFlag)
        {
            Debug.Log(TAG + "Showing incentive video..");

            lastDoSomethingOnCloseAdsVideoRewarded = doSomethingOnCloseAds;
            IronSource.Agent.showRewardedVideo();
            securityFlag = true;
        }
        else
        {
            Debug.LogError(TAG + "Reward video available but bloqued");
        }
    }

    string TAG = "*** IronsourceController *** ";

    public void ShowBanner()
    {
        Debug.Log ("IRONSOURCE ShowBanner");
        bannerActive = true;
        // Before the first load, RequestBanner loads a banner and it appears when loaded. After
        // that, displayBanner re-shows the existing one.
        if (!firstLoad)
        {
            RequestBanner();
        }
        else
        {
            IronSource.Agent.displayBanner();
        }
    }

    public void HideBanner()
    {
        bannerActive = false;
        // Before the first load only the flag changes, and BannerAdLoadedEvent then hides the
        // banner when it arrives.
        if (firstLoad)
        {
            Debug.Log("IRONSOURCE HideBanner");
            IronSource.Agent.hideBanner();
        }
    }
}
