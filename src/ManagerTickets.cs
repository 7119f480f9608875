/// <summary>
/// Challenge tickets in the wallet: refilled one at a time by a timer up to MAX_ITEMS_SAVED, or
/// given by prizes.
/// </summary>
public class ManagerTickets : Singleton<ManagerTickets>
{
    public delegate void TicketsAvaliableCallBack();

    public static event TicketsAvaliableCallBack OnTicketsAvaliable;

    public int MAX_ITEMS_SAVED = 5;

    public ChronometerItemsController chronoTickets;

    public void Give(int amount)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    /// <summary>
    /// Fills the tickets up to MAX_ITEMS_SAVED.
    /// </summary>
    public void GiveAll()
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
