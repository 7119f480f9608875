using System;

/// <summary>
/// A gold pack's gain: the currency it gives.
/// </summary>
[Serializable]
public class BillingGainPack : BillingGain
{
    public Price gain;
}
