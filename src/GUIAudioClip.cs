/// <summary>
/// The GUI sounds played by GUIAudioController. NONE plays nothing.
/// </summary>
public enum GUIAudioClip
{
    NONE,
    positiveClic,
    negativeClic,
    cardPick,
    gachaReward,
    rewindPositiv,
    challengeCountDown,
    challengeWin,
    challengeLose
}
