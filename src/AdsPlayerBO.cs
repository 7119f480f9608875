using System;

/// <summary>
/// One entry of the remote configuration's ads_values.ads_player list: the ads a player who never
/// paid gets. The initial values are those used when the remote configuration has none.
/// </summary>
[Serializable]
public class AdsPlayerBO
{
    public bool have_banners = true;
    public bool have_interstitials = true;
    public int percentage_heyzap = 80;
    public int percentage_purchase = 20;
    public int seconds_between_ads = 180;
}
