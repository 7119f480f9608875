/*
 * Decides when automatic ads appear and which kind is shown, and runs the cooldown for rewarded
 * videos. chrono gates both LoadAdsPreview methods and is restarted after each show.
 * ITimeable.AddTime moves both chronometers forward; when the cooldown one reports true,
 * ManagerAds' rewarded count is reset. The cooldown is restarted when ManagerAds counts the first
 * rewarded view of a period. Load rebuilds both chronometers from remote settings on Start and on
 * the AutoLoad signal.
 */
using UnityEngine;

public class ManagerAdsChronometer : Singleton<ManagerAdsChronometer>, ITimeable
{
    [SerializeField]
    public ChronometerItemsController chrono;
    public ChronometerItemsController chronoTimeBetweenRewardVideo;

    /// <summary>
    /// Counted only while a starter pack bundle is active. Example: values 1 and 2 pick by weights,
    /// 3 forces a custom ad, and 4 or more go back to weights, because the check is ==.
    /// </summary>
    private int timesShowed;

    /// <summary>
    /// The two weights passed to AxesRandom.RandomByFrecuency in the ShowVideoByProbs methods.
    /// </summary>
    public int countHeizapAds { get { return AdsPlayerManager.instance.percentageHeizap; } }
    public int countPurchaseAds { get { return AdsPlayerManager.instance.percentagePurchase; } }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;

        ManagerAds.OnAdsRewardAvailable += OnAdsRewardAvailable;
        AdsDAO.OnReloadAdsParams += OnReloadAdsParams;
    }
    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;

        ManagerAds.OnAdsRewardAvailable -= OnAdsRewardAvailable;
        AdsDAO.OnReloadAdsParams -= OnReloadAdsParams;
    }
    void Start()
    {
        Load();
    }
    public void LoadAdsPreview()
    {
        // Nothing happens until the timer marks an ad as available.
        if(chrono.data.isAvailable)
        {
            if(ManagerBundle.instance.currentBundle != null && ManagerBundle.instance.data.isStarterPack)
            {
                timesShowed++;
                if(timesShowed == 3)
                {
                    ManagerAds.instance.ShowAdVideo(ADS_TYPE_CONTROLLER.CUSTOM, null);

                    chrono.Reload();
                }
                else
                {
                    ShowVideoByProbs();
                }
                // Persisted so the starter pack count survives restarts.
                Save();
            }
            else
            {
                ShowVideoByProbs();
            }
        }
    }

    void ShowVideoByProbs()
    {
        float[] countAds = new float[] { countHeizapAds, countPurchaseAds };
        int chosenIndex = AxesRandom.RandomByFrecuency(countAds);

        // Index 0 maps to HEYZAP, which shows an interstitial through ShowAdVideo; any other index
        // maps to CUSTOM.
        ManagerAds.instance.ShowAdVideo(chosenIndex == 0 ? ADS_TYPE_CONTROLLER.HEYZAP : ADS_TYPE_CONTROLLER.CUSTOM, null);
        chrono.Reload();
    }

    public void LoadAdsPreviewForActions(DoSomethingOnCloseAds doSomethingOnClose)
    {
        if (chrono.data.isAvailable)
        {
            if (ManagerBundle.instance.currentBundle != null && ManagerBundle.instance.data.isStarterPack)
            {
                timesShowed++;
                if (timesShowed == 3)
                {
                    ManagerAds.instance.ShowAdVideo(ADS_TYPE_CONTROLLER.CUSTOM, doSomethingOnClose);
                    chrono.Reload();
                }
                else
                {
                    ShowVideoByProbsForActions(doSomethingOnClose);
                }
                Save();
            }
            else
            {
                ShowVideoByProbsForActions(doSomethingOnClose);
            }
        }
        else
        {
            // When the timer is not ready the action goes on at once rather than waiting for an
            // ad.
            if (doSomethingOnClose != null)
                doSomethingOnClose();
        }
    }

    void ShowVideoByProbsForActions(DoSomethingOnCloseAds doSomethingOnClose)
    {
        float[] countAds = new float[] { countHeizapAds, countPurchaseAds };
        int chosenIndex = AxesRandom.RandomByFrecuency(countAds);

        ManagerAds.instance.ShowAdVideo(chosenIndex == 0 ? ADS_TYPE_CONTROLLER.HEYZAP : ADS_TYPE_CONTROLLER.CUSTOM, doSomethingOnClose);
        chrono.Reload();
    }

    public void AddTime(double timeAmount)
    {
        chrono.AddTime(timeAmount);
        // A true result from the cooldown chronometer resets the rewarded count, allowing the
        // limit's worth of videos again.
        if(chronoTimeBetweenRewardVideo.AddTime(timeAmount))
        {
            ManagerAds.instance.ResetVideoRewards();
        }
    }
    #region SAVE_LOAD

    string KEY_PLAYER_PRFS
    {
        get { return Application.bundleIdentifier + "_ManagerAdsChronometer_key"; }
    }

    void OnStopSave(bool mustStopToSave)
    {
        // Both chronometers take part in ManagerPlayerPrefs' stop-save signal.
        chrono.StopSave(mustStopToSave);
        chronoTimeBetweenRewardVideo.StopSave(mustStopToSave);
    }
    
    public void Load()
    {
        // New objects replace any earlier ones, so these references change on each Load. The
        // cooldown chronometer below is built without the first-interstitial time that this one
        // gets.
        chrono = new ChronometerItemsController(KEY_PLAYER_PRFS, AdsPlayerManager.instance.secondsBetweenAds, EconomyManager.instance.adsDAO.GetTimeFirstIntersticial());
        chrono.Load(false);

        chronoTimeBetweenRewardVideo = new ChronometerItemsController(KEY_PLAYER_PRFS + "_TIME_BETWEEN_REWARD", EconomyManager.instance.adsDAO.VideoRewardCoolDown());
        chronoTimeBetweenRewardVideo.Load(false);

        timesShowed = ManagerPlayerPrefs.instance.GetInt(KEY_PLAYER_PRFS + "_TIMES_SHOWED", 0);
    }

    private void Save()
    {
        ManagerPlayerPrefs.instance.SetInt(KEY_PLAYER_PRFS + "_TIMES_SHOWED", timesShowed);
    }

    void OnReloadAdsParams()
    {
        // Updates the durations on the existing chronometers without rebuilding them.
        chrono.TIME_BETWEEN_ITEMS = AdsPlayerManager.instance.secondsBetweenAds;
        chronoTimeBetweenRewardVideo.TIME_BETWEEN_ITEMS = EconomyManager.instance.adsDAO.VideoRewardCoolDown();
    }

    void OnAdsRewardAvailable()
    {
        // Only the first counted view starts the cooldown, so later views in the same period do
        // not push it back. A reset to 0 does not start it either.
        if (ManagerAds.instance.currentsAdsView == 1)
        {
            chronoTimeBetweenRewardVideo.Reload();
        }
    }
    #endregion
}
