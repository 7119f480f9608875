/// <summary>
/// A gymkhana: score at least the minimum points with drifts, jumps and stunts before the time
/// runs out; the best score is kept, a completed run before any that is not.
/// </summary>
public class GymkhanaChallengeInfo : ChallengeInfo
{
    public GymkanaChallengeConfiguration configurationInfo;
    public ScoreGymkhanaChallengeInfo scoreInfo;

    public override bool completed
    {
        get { return scoreInfo.completed; }
    }

    public override string GetChallengeScore()
    {
        return scoreInfo.totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }

    public override void Load()
    {
        scoreInfo = LoadScore<ScoreGymkhanaChallengeInfo>();
    }

    /// <summary>
    /// Whether the run reaches the minimum points; marks the score so.
    /// </summary>
    public bool CheckComplete(ScoreGymkhanaChallengeInfo score)
    {
        score.completed = score.totalPoints >= configurationInfo.minimunPoints;
        return score.completed;
    }

    /// <summary>
    /// Keeps the run's score when it beats the best one.
    /// </summary>
    public void UpdateScore(ScoreGymkhanaChallengeInfo score)
    {
        if (score.completed != scoreInfo.completed ? score.completed : score.totalPoints > scoreInfo.totalPoints)
        {
            scoreInfo = SaveScore(score);
        }
    }
}
