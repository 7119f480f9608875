/// <summary>
/// Device permissions the game asks for.
/// </summary>
public enum ANDROID_PERMISSIONS
{
    WRITE_EXTERNAL_STORAGE
}
