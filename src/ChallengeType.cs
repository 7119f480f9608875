/// <summary>
/// Kind of challenge; picks the mode manager, the GUI and how the score is judged.
/// </summary>
public enum ChallengeType
{
    Sprint,
    Gymkhana,
    Search,
    Radar,
    Pursuit
}
