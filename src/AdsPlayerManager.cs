/// <summary>
/// The ads this player gets, from the remote configuration's ads values.
/// </summary>
public class AdsPlayerManager : Singleton<AdsPlayerManager>
{
    public bool haveBanners;
    public bool haveIntersticialAds;

    /// <summary>
    /// Weights of the ad network and of the game's own ads when an interstitial is drawn.
    /// </summary>
    public int percentageHeizap;
    public int percentagePurchase;

    public int secondsBetweenAds;
}
