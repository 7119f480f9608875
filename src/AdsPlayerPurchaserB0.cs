using System;

/// <summary>
/// One entry of the remote configuration's ads_values.ads_player_purchaser list: the ads a player
/// who has paid gets. The initial values are those used when the remote configuration has none.
/// </summary>
[Serializable]
public class AdsPlayerPurchaserB0 : AdsPlayerBO
{
    public AdsPlayerPurchaserB0()
    {
        have_banners = false;
        seconds_between_ads = 600;
    }
}
