/// <summary>
/// State of one day of the daily-reward ladder.
/// </summary>
public enum DailyRewardStates
{
    NOT_REACHED,
    CURRENT,
    CURRENT_NOT_ENABLE,
    CLAIMED
}

/// <summary>
/// What a prize gives: blueprints or gold (currencyType by amount), tickets, a full ticket refill,
/// a car, or a power-up.
/// </summary>
public enum RoulettePrizeType
{
    BLUE_PRINT,
    HARD_CURRENCY,
    TICKETS_REFILL,
    TICKETS_X,
    UNLOCK_CAR,
    POWER_UP
}

/// <summary>
/// Tier of a bullseye target's reward; BRONZE to GOLD are 1 to 3, one more than their index in the
/// tier lists.
/// </summary>
public enum BulleyesRewardType
{
    NONE = 0,
    BRONZE = 1,
    SILVER = 2,
    GOLD = 3
}
