/// <summary>
/// Result of a gymkhana run: the banked total, the open combo's points with its multiplier, and
/// the points of each skill.
/// </summary>
[System.Serializable]
public class ScoreGymkhanaChallengeInfo
{
    public float totalPoints;
    public float partialPoints;
    public float multiplier;
    public float jumpScore;
    public float driftScore;
    public float barrelRollScore;
    public float destroyScore;
    public float scratchScore;
    public float speedScore;
    public bool completed;
}
