using EconomyModel;

/// <summary>
/// Holds the game's economy data, one DAO per part.
/// </summary>
public class EconomyManager : Singleton<EconomyManager>
{
    public AdsDAO adsDAO = new AdsDAO();
    public BundleDAO bundleDAO = new BundleDAO();
    public BundleOfferParamsDAO bundleOfferParamsDAO = new BundleOfferParamsDAO();
    public NotificationDAO notificationDAO = new NotificationDAO();
    public CarDiscountOfferDAO carDiscountOfferDAO = new CarDiscountOfferDAO();
    public CarDAO carDAO = new CarDAO();
    public ChallengeDAO challengeDAO = new ChallengeDAO();
    public DailyRewardDAO dailyRewardDAO = new DailyRewardDAO();
    public GachaDAO gachaDAO = new GachaDAO();
    public RouletteDAO rouletteDAO = new RouletteDAO();
    public BlueprintDAO blueprintDAO = new BlueprintDAO();
    public BulleyesDAO bulleyesDAO = new BulleyesDAO();
}
