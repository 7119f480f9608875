using System;

/// <summary>
/// The store's catalogue. packs holds the six gold packs from mini to definitive, in that order.
/// </summary>
[Serializable]
public class BillingStoreAssets
{
    public VirtualCurrencyPack[] packs;
}
