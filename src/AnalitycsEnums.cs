/// <summary>
/// Value sets named for analytics: the source of an access or a purchase, how a challenge ended,
/// and the kind of gacha, roulette, incentive video or mission action.
/// </summary>
public enum Analitycs_ACCESS_ATRIBUTION_TYPE
{
    OFFER_SHOW,
    PANEL_INSUFICIENT_HC
}

public enum Analitycs_CHALLENGE_EXIT_STATUS
{
    SUCESS,
    FAIL,
    RETRY,
    QUIT
}

public enum Analitycs_GACHA_TYPE
{
    FREE,
    PAID
}

public enum Analitycs_INCENTIVE_VIDEO_TYPE
{
    CURRENCY_X2,
    SKIP,
    ROULETTE_X2,
    CREDIT_STORE_VIDEO_REWARD
}

public enum Analitycs_MISSION_TYPE
{
    CLAIMED,
    SKIP
}

public enum Analitycs_PURCHASE_ATTRIBUTION_TYPE
{
    STORE,
    RECOMMENDED_PURCHASE,
    TICKETS_CHALLENGE
}

public enum Analitycs_ROULETTE_TYPE
{
    FREE,
    VIDEO
}
