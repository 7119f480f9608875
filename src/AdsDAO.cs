using System;

/// <summary>
/// Ads parameters of the economy: rewarded-video limit, cooldown and reward, and the delay of the
/// first interstitial. Times in seconds.
/// </summary>
[Serializable]
public class AdsDAO
{
    public delegate void ReloadAdsParamsCallBack();

    /// <summary>
    /// Raised when the ads parameters change.
    /// </summary>
    public static event ReloadAdsParamsCallBack OnReloadAdsParams;

    public int maxVideoRewardsAvailable;
    public int videoRewardCoolDown;
    public int hcToWatchVideo;
    public int timeFirstIntersticial;

    public int MaxVideoRewardsAvailable()
    {
        return maxVideoRewardsAvailable;
    }

    public int VideoRewardCoolDown()
    {
        return videoRewardCoolDown;
    }

    /// <summary>
    /// Hard currency given for watching a rewarded video.
    /// </summary>
    public int GetHCToWatchVideo()
    {
        return hcToWatchVideo;
    }

    public int GetTimeFirstIntersticial()
    {
        return timeFirstIntersticial;
    }

    /// <summary>
    /// Takes the ads values of the remote configuration, when it has some, and tells the listeners
    /// that the ads parameters (these and AdsPlayerManager's) may have changed.
    /// </summary>
    public void Reload(RemoteAdsBO adsValues)
    {
        if (adsValues != null && adsValues.ads != null && adsValues.ads.Length > 0)
        {
            AdsBO ads = adsValues.ads[0];
            maxVideoRewardsAvailable = ads.max_video_rewards;
            videoRewardCoolDown = ads.video_reward_cooldown;
            hcToWatchVideo = ads.hc_to_watch_video;
            timeFirstIntersticial = ads.time_first_interstitial;
        }
        if (OnReloadAdsParams != null)
        {
            OnReloadAdsParams();
        }
    }
}
