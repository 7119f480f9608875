using System;

/// <summary>
/// A discount on a car's price in one currency: offerPrize is taken off that price.
/// </summary>
[Serializable]
public class CarDiscountOffer
{
    public int carID;
    public CurrencyType currency;
    public int offerPrize;
}
