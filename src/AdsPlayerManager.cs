/// <summary>
/// The ads this player gets: the first entry of the remote configuration's ads values for players
/// who never paid or for those who have, else the inspector's.
/// </summary>
public class AdsPlayerManager : Singleton<AdsPlayerManager>
{
    public AdsPlayerBO adsPlayer = new AdsPlayerBO();
    public AdsPlayerPurchaserB0 adsPlayerPurchaser = new AdsPlayerPurchaserB0();

    private AdsPlayerBO current
    {
        get
        {
            RemoteAdsBO remote = Singleton<RemoteConfiguration>.instance.remoteConfigurationBO.ads_values;
            if (Singleton<ManagerBilling>.instance.HasBuyAnyMarketItem)
            {
                return remote != null && remote.ads_player_purchaser != null && remote.ads_player_purchaser.Length > 0 ? remote.ads_player_purchaser[0] : adsPlayerPurchaser;
            }
            return remote != null && remote.ads_player != null && remote.ads_player.Length > 0 ? remote.ads_player[0] : adsPlayer;
        }
    }

    public bool haveBanners
    {
        get { return current.have_banners; }
    }

    public bool haveIntersticialAds
    {
        get { return current.have_interstitials; }
    }

    /// <summary>
    /// Weights of the ad network and of the game's own ads when an interstitial is drawn.
    /// </summary>
    public int percentageHeizap
    {
        get { return current.percentage_heyzap; }
    }

    public int percentagePurchase
    {
        get { return current.percentage_purchase; }
    }

    public int secondsBetweenAds
    {
        get { return current.seconds_between_ads; }
    }
}
