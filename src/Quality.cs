/// <summary>
/// Graphics quality setting; kept by name in the player settings.
/// </summary>
public enum Quality
{
    HIGH,
    LOW
}
