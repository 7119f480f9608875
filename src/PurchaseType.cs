using System;

/// <summary>
/// The real-money price of a store item, as the app store gives it.
/// </summary>
[Serializable]
public class PurchaseType
{
    public double amount;
    public string currencyCode;
}
