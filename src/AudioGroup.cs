/// <summary>
/// Mixer groups; each name is part of its saved volume key.
/// </summary>
public enum AudioGroup
{
    MASTER,
    MUSIC,
    FX,
    CAR_FX,
    GAMEPLAY_FX,
    GUI
}
