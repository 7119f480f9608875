/// <summary>
/// Game languages, contiguous from 0. Each name is also the Localization language and the flag
/// sprite.
/// </summary>
public enum Languages
{
    EN,
    ES
}
