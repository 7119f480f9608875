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

    public int MaxVideoRewardsAvailable()
    {
        throw new NotImplementedException("economy, issue 4");
    }

    public int VideoRewardCoolDown()
    {
        throw new NotImplementedException("economy, issue 4");
    }

    /// <summary>
    /// Hard currency given for watching a rewarded video.
    /// </summary>
    public int GetHCToWatchVideo()
    {
        throw new NotImplementedException("economy, issue 4");
    }

    public int GetTimeFirstIntersticial()
    {
        throw new NotImplementedException("economy, issue 4");
    }
}
