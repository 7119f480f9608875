using System;

/// <summary>
/// What a store item gives when it is bought.
/// </summary>
[Serializable]
public abstract class BillingGain
{
    public abstract void Give();
}
