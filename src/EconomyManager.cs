using System.IO;
using EconomyModel;
using UnityEngine;

/// <summary>
/// Holds the game's economy data, one DAO per part, read on Awake from the data file that ships with
/// the game (EconomyData.json: one section per DAO, named as its field here).
/// </summary>
public class EconomyManager : Singleton<EconomyManager>
{
    public const string DATA_FILE = "EconomyData.json";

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
    public MissionDAO missionDAO = new MissionDAO();

    void Awake()
    {
        using (StreamReader reader = new StreamReader(typeof(EconomyManager).Assembly.GetManifestResourceStream(DATA_FILE)))
        {
            JsonUtility.FromJsonOverwrite(reader.ReadToEnd(), this);
        }
    }
}
