/// <summary>
/// A store item sold as a timed offer: it gives what its Offer in ManagerOffer holds, once.
/// </summary>
public class VirtualOffer : VirtualMarket
{
    public delegate void GiveVirtualOfferCallBack(string id);

    /// <summary>
    /// Raised with the item's id when a bought offer is given.
    /// </summary>
    public static event GiveVirtualOfferCallBack OnGiveVirtualOffer;

    public VirtualOffer(string id, CreditStore creditStore, double price)
        : base(id, creditStore, null, price)
    {
    }

    public override bool isConsumable
    {
        get { return false; }
    }

    public override void Give()
    {
        Singleton<ManagerOffer>.instance.GetOfferById(id).Give();
        if (OnGiveVirtualOffer != null)
        {
            OnGiveVirtualOffer(id);
        }
    }
}
