/// <summary>
/// A store item sold as a bundle, given once. Not [Serializable], so ManagerBundle.currentBundle
/// stays null until a bundle is put on show.
/// </summary>
public class VirtualBundle : VirtualMarket
{
    public VirtualBundle(string id, CreditStore creditStore, int amount, double price)
        : base(id, creditStore, new BillingGainPack(new Price(amount, CurrencyType.HARD_CURRENCY)), price)
    {
    }

    public override bool isConsumable
    {
        get { return false; }
    }
}
