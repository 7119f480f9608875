/// <summary>
/// A store item that gives virtual currency.
/// </summary>
public class VirtualCurrencyPack : VirtualMarket
{
    /// <summary>
    /// The currency the pack gives.
    /// </summary>
    public Price gainPack()
    {
        return ((BillingGainPack)gain).gain;
    }
}
