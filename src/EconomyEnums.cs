/// <summary>
/// Virtual currencies of the wallet. BLUE_PRINT_n is worth n, the id of its car: a car prize
/// carries its car's blueprint currency, and Prize.Give passes (int)currencyType on as the car id.
/// </summary>
public enum CurrencyType
{
    NOT_FOUND = 0,
    BLUE_PRINT_1 = 1,
    BLUE_PRINT_2 = 2,
    BLUE_PRINT_3 = 3,
    BLUE_PRINT_4 = 4,
    BLUE_PRINT_5 = 5,
    BLUE_PRINT_6 = 6,
    BLUE_PRINT_7 = 7,
    BLUE_PRINT_8 = 8,
    BLUE_PRINT_9 = 9,
    BLUE_PRINT_10 = 10,
    BLUE_PRINT_11 = 11,
    BLUE_PRINT_12 = 12,
    BLUE_PRINT_13 = 13,
    BLUE_PRINT_14 = 14,
    HARD_CURRENCY = 15,
    TICKET_CURRENCY = 16
}

/// <summary>
/// Items of the credit store: the six gold packs from smallest to largest, the offers and the
/// ticket refill. NONE means no item.
/// </summary>
public enum CreditStore
{
    NONE,
    MINI_PACK,
    SMALL_PACK,
    MEDIUM_PACK,
    BIG_PACK,
    MEGA_PACK,
    DEFINITIVE_PACK,
    PACK_1,
    PACK_2,
    PACK_3,
    PACK_STARTER,
    TICKET
}

/// <summary>
/// Who shows an ad: the ad network (HEYZAP) or the game's own ads (CUSTOM).
/// </summary>
public enum ADS_TYPE_CONTROLLER
{
    HEYZAP,
    CUSTOM
}

/// <summary>
/// Screen a banner widget belongs to.
/// </summary>
public enum ScrenBannerPosition
{
    MAIN,
    TOP,
    LOADING
}

/// <summary>
/// Kind of an in-game bottom notification.
/// </summary>
public enum GameNotificationType
{
}
