/// <summary>
/// A gymkhana: score at least the minimum points with drifts, jumps and stunts; the best score is
/// kept.
/// </summary>
public class GymkhanaChallengeInfo : ChallengeInfo
{
    public GymkanaChallengeConfiguration configurationInfo;
    public ScoreGymkhanaChallengeInfo scoreInfo;

    public bool completed
    {
        get { return scoreInfo.completed; }
    }
}
