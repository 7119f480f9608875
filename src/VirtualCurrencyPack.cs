/// <summary>
/// A store item that gives virtual currency.
/// </summary>
public class VirtualCurrencyPack : VirtualMarket
{
    public VirtualCurrencyPack(string id, CreditStore creditStore, int amount, double price)
        : base(id, creditStore, new BillingGainPack(new Price(amount, CurrencyType.HARD_CURRENCY)), price)
    {
    }

    /// <summary>
    /// The currency the pack gives.
    /// </summary>
    public Price gainPack()
    {
        return ((BillingGainPack)gain).gain;
    }
}
