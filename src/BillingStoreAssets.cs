/*
 * Holds the app store catalogue, each item with its product id and a CreditStore constant, and
 * joins the packs, offers, bundles and ticket refill into one array through items.
 */
using System;

/// <summary>
/// The store's catalogue, as the app store sells it. packs holds the six gold packs from mini to
/// definitive, in that order.
/// </summary>
[Serializable]
public class BillingStoreAssets
{
    public VirtualCurrencyPack[] packs = new VirtualCurrencyPack[]
    {
        new VirtualCurrencyPack("com.aim.cars.mini", CreditStore.MINI_PACK, 500, 0.99),
        new VirtualCurrencyPack("com.aim.cars.small", CreditStore.SMALL_PACK, 1200, 1.99),
        new VirtualCurrencyPack("com.aim.cars.medium", CreditStore.MEDIUM_PACK, 2500, 3.99),
        new VirtualCurrencyPack("com.aim.cars.big", CreditStore.BIG_PACK, 6500, 8.99),
        new VirtualCurrencyPack("com.aim.cars.mega", CreditStore.MEGA_PACK, 14000, 17.99),
        new VirtualCurrencyPack("com.aim.cars.definitive", CreditStore.DEFINITIVE_PACK, 30000, 34.99)
    };

    public VirtualOffer[] offers = new VirtualOffer[]
    {
        new VirtualOffer("com.aim.cars.pack1", CreditStore.PACK_1, 4.99),
        new VirtualOffer("com.aim.cars.pack2", CreditStore.PACK_2, 9.99),
        new VirtualOffer("com.aim.cars.pack3", CreditStore.PACK_3, 19.99)
    };

    public VirtualBundle[] bundles = new VirtualBundle[]
    {
        new VirtualBundle("com.aim.cars.starterpack", CreditStore.PACK_STARTER, 5000, 1.99)
    };

    public VirtualMarket ticketRefill = new VirtualMarket("com.aim.cars.tickets", CreditStore.TICKET, new BillingGainTicketRefill(), 0.99);

    public VirtualMarket[] items
    {
        get
        {
            // Sized for every pack, offer and bundle plus one slot for ticketRefill; with the
            // arrays above that is 6 + 3 + 1 + 1 = 11 entries.
            VirtualMarket[] all = new VirtualMarket[packs.Length + offers.Length + bundles.Length + 1];
            packs.CopyTo(all, 0);
            offers.CopyTo(all, packs.Length);
            // Each CopyTo starts where the previous array ended, so the order is packs, offers,
            // bundles, then the refill in the last slot.
            bundles.CopyTo(all, packs.Length + offers.Length);
            all[all.Length - 1] = ticketRefill;
            // Built anew on each read, so replacing its entries leaves the catalogue unchanged.
            return all;
        }
    }
}
