/// <summary>
/// State of a gacha card: face down, or turned over with its prize given.
/// </summary>
public enum ItemState
{
    INIT,
    SHOWN
}
