/// <summary>
/// State of a gacha card.
/// </summary>
public enum ItemState
{
    INIT
}
