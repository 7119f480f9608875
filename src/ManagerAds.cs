/*
 * Singleton that sends ad requests either to IronsourceAIM (ADS_TYPE_CONTROLLER.HEYZAP) or to
 * CustomAdsController (CUSTOM). It gates them with the mustShow switch, a banner flag and a count
 * of rewarded views checked against a remote limit. Start calls Init only after the COPPA pref is
 * set; Init loads the count and the limit and then initializes both controllers. Most entry points
 * take a DoSomethingOnCloseAds callback and run it at once when ads are off or unavailable.
 * currentsAdsView is saved under a bundle-id key and reset through ResetVideoRewards by
 * ManagerAdsChronometer. The static OnAdsFailed event passes rewarded-video show failures on to
 * subscribers.
 */
using UnityEngine;

public class ManagerAds : Singleton<ManagerAds>
{
    public delegate void AdsFailed();
    /// <summary>
    /// Static, so subscriptions are shared by all instances and stay in place across scene loads
    /// until removed.
    /// </summary>
    static AdsFailed onAdsFailed;
    /// <summary>
    /// Custom accessors over the static onAdsFailed delegate, which LaunchAdsFailed calls when a
    /// rewarded video fails to show.
    /// </summary>
    public static event AdsFailed OnAdsFailed
    {
        // Delegate.Combine with a null first argument returns value. Removing the last subscriber
        // gives back null, which LaunchAdsFailed checks for.
        add { onAdsFailed = (AdsFailed)System.Delegate.Combine(onAdsFailed, value); }
        remove { onAdsFailed = (AdsFailed)System.Delegate.Remove(onAdsFailed, value); }
    }

    public static void LaunchAdsFailed()
    {
        if(onAdsFailed != null)
        {
            onAdsFailed();
        }
    }

    [Header("Controllers")]
    public IronsourceAIM ironsource;
    public CustomAdsController customAdsController;

    [Header("Paneles")]
    public GameObject pnAdsFade;
    [HideInInspector]
    public GameObject goAdsFadeInstance;

    private GameObject currentUIRoot
    {
        get
        {
            // Needs UIRoot.list to hold at least one root with a UICamera under it; otherwise the
            // index or GetComponentInChildren result fails.
            return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
        }
    }

    [Header("Limits Ads/Hour")]
    public GameObject pnNoAdsAvailable;

    /// <summary>
    /// The default of 20 is replaced by Load and OnReloadAdsParams with the value from adsDAO.
    /// </summary>
    public int LIMIT_REWARDS_ADS_AVAILABLES = 20;
    /// <summary>
    /// Rewarded videos counted in the current cooldown period, persisted as a string by Save.
    /// </summary>
    public int currentsAdsView;
    /// <summary>
    /// True while ShowAdBanner has a banner requested. It blocks repeat ShowBanner calls and tells
    /// HideAdBanner there is something to hide.
    /// </summary>
    public bool showBanner;

    /// <summary>
    /// Master switch. When false, the show methods skip ads and run the callback or grant the
    /// currency directly.
    /// </summary>
    public bool mustShow = true;
    /// <summary>
    /// Callback for the currency flow, kept so GiveCurrencyAds can run it after the grant.
    /// </summary>
    DoSomethingOnCloseAds doSomethingOnCloseAds = null;

    public delegate void AdsRewardAvailableCallBack();
    public static AdsRewardAvailableCallBack OnAdsRewardAvailable;

    private bool flagGodzilla;

    string TAG = "ManagerAds";

    void OnEnable()
    {
        // Static events keep their subscribers, so OnDisable removes them to stop calls into a
        // disabled manager.
        AutoLoad.OnAutoLoadSignal += Load;
        AdsDAO.OnReloadAdsParams += OnReloadAdsParams;
    }
    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        AdsDAO.OnReloadAdsParams -= OnReloadAdsParams;
    }
    void Start()
    {
        // Until the COPPA screen has been shown, nothing here starts the ad SDKs.
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
        {
            Init();
        }
    }
    public void Init()
    {
        // Cleared so that the first ShowAdBanner after Init passes the !showBanner check.
        showBanner = false;
        Load();

        ironsource.Init();
        customAdsController.Init();
    }

    public void ShowAdBanner()
    {
         if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
         {
             // Example: with mustShow, globalBanner and haveBanners all true and showBanner false,
             // the banner is shown and showBanner becomes true. A second call then only logs.
             if (mustShow && RemoteConfiguration.instance.globalBanner && AdsPlayerManager.instance.haveBanners && !showBanner) 
             {
                showBanner = true;
                ironsource.ShowBanner();
             }
             else
             Logger.Log(TAG, "No se mostraran banners -> mustShow: " + mustShow + ", globalBanner:" + RemoteConfiguration.instance.globalBanner + ", haveBanners:" + AdsPlayerManager.instance.haveBanners);
         }
    }

    public void HideAdBanner()
    {
        // With mustShow false, no banner is hidden even if showBanner is still true.
        if (mustShow)
        {
            if (showBanner)
            {
                showBanner = false;
                ironsource.HideBanner();
            }
        }
    }
    
    public void ShowAdVideo(ADS_TYPE_CONTROLLER adsType, DoSomethingOnCloseAds doSomethingOnClose)
    {
        if (mustShow)
        {
            switch(adsType)
            {
                case ADS_TYPE_CONTROLLER.HEYZAP:

                    Debug.LogError("ShowAdVideo");
                    // HEYZAP here shows an interstitial, not a rewarded video.
                    ironsource.ShowInterstitial(doSomethingOnClose);

                    break;
                case ADS_TYPE_CONTROLLER.CUSTOM:
                    
                    // Custom ads need a connection; without one doSomethingOnClose runs at once.
                    if (!ManagerTime.instance.isInternetAvailable)
                    {
                        if (doSomethingOnClose != null)
                            doSomethingOnClose();
                        return;
                    }

                    if (ManagerBundle.instance.currentBundle != null)
                    {
                        customAdsController.LoadAdVideo(doSomethingOnClose);
                    }
                    else
                    {
                        // Without a custom bundle this falls back to an ironSource rewarded video,
                        // which runs the callback at once if none is available.
                        ShowRewardVideoForActions(ADS_TYPE_CONTROLLER.HEYZAP, doSomethingOnClose);
                    }

                    break;
            }
        }
        else if (doSomethingOnClose != null)
        {
            // With ads turned off the action goes on at once, as in ShowRewardVideo.
            doSomethingOnClose();
        }
    }

    public void ShowRewardVideo(ADS_TYPE_CONTROLLER adsType, DoSomethingOnCloseAds doSomethingOnClose)
    {
        if (!mustShow)
        {
            if (doSomethingOnClose != null)
                doSomethingOnClose();

            return;
        }

        switch(adsType)
        {
            case ADS_TYPE_CONTROLLER.HEYZAP:

                ironsource.ShowVideoReward(doSomethingOnClose);

                break;

            case ADS_TYPE_CONTROLLER.CUSTOM:

                customAdsController.LoadAdVideoWithPostProcess(doSomethingOnClose);
                // For CUSTOM the ad timer restarts right away. For HEYZAP it restarts in
                // IronsourceAIM's reward handler.
                ManagerAdsChronometer.instance.chrono.Reload();
                break;
        }
    }

    public void ShowRewardVideoForActions(ADS_TYPE_CONTROLLER adsType, DoSomethingOnCloseAds doSomethingOnClose)
    {
        if (!mustShow)
        {
            if (doSomethingOnClose != null)
                doSomethingOnClose();

            return;
        }

        switch (adsType)
        {
            case ADS_TYPE_CONTROLLER.HEYZAP:

                // Checking first makes the callback run at once, instead of ShowVideoReward
                // skipping the show and never running it.
                if (ironsource.IsVideoRewardAvailable())
                {
                    ironsource.ShowVideoReward(doSomethingOnClose);
                }
                else
                {
                    if (doSomethingOnClose != null)
                        doSomethingOnClose();
                }
                break;

            case ADS_TYPE_CONTROLLER.CUSTOM:

                customAdsController.LoadAdVideoWithPostProcess(doSomethingOnClose);
                ManagerAdsChronometer.instance.chrono.Reload();
                break;
        }
    }

    public void LoadVideoReward(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        // Shows an ironSource rewarded video; nothing is loaded separately here.
        ShowRewardVideo(ADS_TYPE_CONTROLLER.HEYZAP, doSomethingOnCloseAds);
    }
    public bool CanWathcVideoReward(bool needLimit = false)
    {
        if (needLimit)
        {
            // Example: with LIMIT_REWARDS_ADS_AVAILABLES at 20 and currentsAdsView at 20, this
            // returns false even if a video is ready.
            return (currentsAdsView < LIMIT_REWARDS_ADS_AVAILABLES && ironsource.IsVideoRewardAvailable());
        }
        return ironsource.IsVideoRewardAvailable();
    }

    public void LoadVideoReward_GiveCurrency(Price price, DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        // Saved for GiveCurrencyAds, which runs later as the rewarded callback.
        this.doSomethingOnCloseAds = doSomethingOnCloseAds;
        lastPrice = price;

        if (!mustShow)
        {
            GiveCurrencyAds();
            return;
        }

        // Checked without the limit. If no video is available, no currency is given and the
        // caller's callback does not run.
        if (CanWathcVideoReward())
        {
            ShowRewardVideo(ADS_TYPE_CONTROLLER.HEYZAP, new DoSomethingOnCloseAds(GiveCurrencyAds));
        }
        // Recorded whether or not the video was shown.
        ManagerAnalitycs.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.CREDIT_STORE_VIDEO_REWARD, price.amount);
    }

    Price lastPrice;

    public void IncreaseVideoRewardView()
    {
        // Reaching 1 makes ManagerAdsChronometer start the reward cooldown through
        // OnAdsRewardAvailable.
        currentsAdsView++;

        if (OnAdsRewardAvailable != null)
        {
            OnAdsRewardAvailable();
        }

        Save();
    }
    public void ResetVideoRewards()
    {
        // Called when ManagerAdsChronometer's reward cooldown completes.
        currentsAdsView = 0;

        if (OnAdsRewardAvailable != null)
        {
            OnAdsRewardAvailable();
        }

        Save();
    }

    #region SAVE_LOAD

    string KEY_PLAYER_PREFS
    {
        // Prefixed with the bundle identifier so each app build keeps its own count.
        get { return Application.bundleIdentifier + "_ManagerAds_key"; }
    }

    public void Save()
    {
        ManagerPlayerPrefs.instance.SetString(KEY_PLAYER_PREFS, currentsAdsView + string.Empty);
    }

    public void Load()
    {
        LIMIT_REWARDS_ADS_AVAILABLES = EconomyManager.instance.adsDAO.MaxVideoRewardsAvailable();

        // A stored value that does not parse counts as 0 views.
        if(!int.TryParse(ManagerPlayerPrefs.instance.GetString(KEY_PLAYER_PREFS, "0"), out currentsAdsView))
        {
            currentsAdsView = 0;
        }
    }

    #endregion
    #region AdsDAO

    void OnReloadAdsParams()
    {
        // Only the limit is refreshed; the current count is kept.
        LIMIT_REWARDS_ADS_AVAILABLES = EconomyManager.instance.adsDAO.MaxVideoRewardsAvailable();
    }


    #endregion

    void Update()
    {
        if (showBanner)
        {
        }
    }

    /// <summary>
    /// Order: count the view, grant lastPrice, then run the stored callback. lastPrice comes from
    /// LoadVideoReward_GiveCurrency, or is null if that never ran.
    /// </summary>
    public void GiveCurrencyAds()
    {
        IncreaseVideoRewardView();
        ManagerBilling.instance.Give(lastPrice);

        if (doSomethingOnCloseAds != null)
            doSomethingOnCloseAds();
    }

    #region DEBUG_ADS
    /// <summary>
    /// Lets ShowInterstitial go ahead even when the player has no interstitial entitlement.
    /// </summary>
    internal static bool debugFlagToShowAds;
    #endregion
}
