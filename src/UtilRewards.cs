/// <summary>
/// Turns a roulette prize into a string key: blueprints use their currency type name, hard currency
/// uses "sc_" followed by the prize id, and every other type uses its prize type name.
/// </summary>
public class UtilRewards
{
    public static string GetStringByRoulettePrize(Prize prize)
    {
        switch (prize.prizeType)
        {
            case RoulettePrizeType.BLUE_PRINT:
                return prize.currencyType.ToString();
            case RoulettePrizeType.HARD_CURRENCY:
                return "sc_" + prize.id;
            case RoulettePrizeType.TICKETS_REFILL:
                return RoulettePrizeType.TICKETS_REFILL.ToString();
            case RoulettePrizeType.TICKETS_X:
                return RoulettePrizeType.TICKETS_X.ToString();
            default:
                return prize.prizeType.ToString();
        }
    }
}
