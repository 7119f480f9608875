using System;

/// <summary>
/// One entry of the remote configuration's ads_values.ads list: the values of AdsDAO.
/// </summary>
[Serializable]
public class AdsBO
{
    public int max_video_rewards;
    public int video_reward_cooldown;
    public int hc_to_watch_video;
    public int time_first_interstitial;
}
