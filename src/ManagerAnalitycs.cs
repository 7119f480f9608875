/// <summary>
/// Analytics events: each event is written to the log as its name and arguments.
/// </summary>
public class ManagerAnalitycs : Singleton<ManagerAnalitycs>
{
    /// <summary>
    /// Prefixes every event line, giving for example "[ManagerAnalitycs] DailyReward: day=3".
    /// </summary>
    private const string TAG = "ManagerAnalitycs";

    /// <summary>
    /// The currency as analytics groups it: every blueprint currency is "BLUE_PRINT", the others
    /// keep their name.
    /// </summary>
    public static string typeByCurrency(CurrencyType currency)
    {
        // Only a name that starts with BLUE_PRINT is grouped; one that merely contains it
        // elsewhere is kept whole.
        string name = currency.ToString();
        return name.StartsWith("BLUE_PRINT") ? "BLUE_PRINT" : name;
    }

    public void StartGame(int carId, int carLevel)
    {
        // Arguments are written as key=value pairs joined by ", ".
        Send("StartGame", "carId=" + carId + ", carLevel=" + carLevel);
    }

    public void BackToGarage()
    {
        // An empty argument string drops the colon, so the line is just "[ManagerAnalitycs]
        // BackToGarage".
        Send("BackToGarage", "");
    }

    public void IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE access)
    {
        // Enum arguments are written by their names through string concatenation.
        Send("IAPStoreAccess", "access=" + access);
    }

    public void DailyReward(int day)
    {
        Send("DailyReward", "day=" + day);
    }

    public void ChallengeStart(int carId, ChallengeType challengeType, int challengeId, int carRequirement,
        string prize1Currency, int prize1Id, int prize1Amount,
        string prize2Currency, int prize2Id, int prize2Amount,
        string prize3Currency, int prize3Id, int prize3Amount)
    {
        // Each prize is written as currency/id/amount, e.g. prize1=BLUE_PRINT/4/2.
        Send("ChallengeStart", "carId=" + carId + ", challengeType=" + challengeType + ", challengeId=" + challengeId
            + ", carRequirement=" + carRequirement
            + ", prize1=" + prize1Currency + "/" + prize1Id + "/" + prize1Amount
            + ", prize2=" + prize2Currency + "/" + prize2Id + "/" + prize2Amount
            + ", prize3=" + prize3Currency + "/" + prize3Id + "/" + prize3Amount);
    }

    /// <summary>
    /// status tells how the run ended; GymkhanaChallenge sends RETRY or QUIT.
    /// </summary>
    public void ChallengeEnd(int carId, ChallengeType challengeType, int challengeId, Analitycs_CHALLENGE_EXIT_STATUS status,
        bool completed, float score, float target)
    {
        // score and target are floats, so they are written in the current culture's number format.
        Send("ChallengeEnd", "carId=" + carId + ", challengeType=" + challengeType + ", challengeId=" + challengeId
            + ", status=" + status + ", completed=" + completed + ", score=" + score + ", target=" + target);
    }

    public void IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE videoType, int amount)
    {
        Send("IncentivedVideoPlayed", "type=" + videoType + ", amount=" + amount);
    }

    public void RouletteClaim(int amount, Analitycs_ROULETTE_TYPE rouletteType)
    {
        Send("RouletteClaim", "amount=" + amount + ", type=" + rouletteType);
    }

    public void UserGetGacha(Analitycs_GACHA_TYPE gachaType, string prize1, string prize2, string prize3, string prize4, string prize5)
    {
        // Prizes are joined by commas without spaces; a null prize adds nothing between its
        // commas.
        Send("UserGetGacha", "type=" + gachaType + ", prizes=" + prize1 + "," + prize2 + "," + prize3 + "," + prize4 + "," + prize5);
    }

    public void BluePrintPicked(int bluePrintId, int carId, int carLevel, string currency)
    {
        Send("BluePrintPicked", "id=" + bluePrintId + ", carId=" + carId + ", carLevel=" + carLevel + ", currency=" + currency);
    }

    public void BulleyePicked(int bulleyeId, int carId, int carLevel, BulleyesRewardType rewardType)
    {
        Send("BulleyePicked", "id=" + bulleyeId + ", carId=" + carId + ", carLevel=" + carLevel + ", reward=" + rewardType);
    }

    public void ForcedToLow(bool forced)
    {
        Send("ForcedToLow", "forced=" + forced);
    }

    public void DetectedRam(bool detected)
    {
        Send("DetectedRam", "detected=" + detected);
    }

    public void NotifyRemoteConfigFailed()
    {
        Send("NotifyRemoteConfigFailed", "");
    }

    public void Atributtion(string source)
    {
        Send("Atributtion", "source=" + source);
    }

    private void Send(string eventName, string arguments)
    {
        // Events go only to the log through Logger; nothing here sends them anywhere else.
        Logger.Log(TAG, eventName + (arguments.Length > 0 ? ": " + arguments : ""));
    }
}
