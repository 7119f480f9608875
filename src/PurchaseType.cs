using System;

/// <summary>
/// The real-money price of a store item, as the app store gives it.
/// </summary>
[Serializable]
public class PurchaseType
{
    public double amount;
    public string currencyCode;

    public PurchaseType(double amount, string currencyCode)
    {
        this.amount = amount;
        this.currencyCode = currencyCode;
    }
}
