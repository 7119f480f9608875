/// <summary>
/// Speed and distance units setting; kept by name in the player settings.
/// </summary>
public enum Units
{
    KMH,
    MPH
}
