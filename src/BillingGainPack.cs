using System;

/// <summary>
/// A gold pack's gain: the currency it gives.
/// </summary>
[Serializable]
public class BillingGainPack : BillingGain
{
    public Price gain;

    public BillingGainPack(Price gain)
    {
        this.gain = gain;
    }

    public override void Give()
    {
        Singleton<ManagerBilling>.instance.Give(gain);
    }
}
