/// <summary>
/// A store item sold as a timed offer.
/// </summary>
public class VirtualOffer : VirtualMarket
{
    public delegate void GiveVirtualOfferCallBack(string id);

    /// <summary>
    /// Raised with the item's id when a bought offer is given.
    /// </summary>
    public static event GiveVirtualOfferCallBack OnGiveVirtualOffer;
}
