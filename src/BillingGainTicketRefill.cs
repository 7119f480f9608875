using System;

/// <summary>
/// The gain of the ticket refill: every ticket back.
/// </summary>
[Serializable]
public class BillingGainTicketRefill : BillingGain
{
    public override void Give()
    {
        Singleton<ManagerTickets>.instance.GiveAll();
    }
}
