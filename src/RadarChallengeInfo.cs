/// <summary>
/// A radar challenge: pass the speed traps with an average speed of at least the minimum; the best
/// average is kept.
/// </summary>
public class RadarChallengeInfo : ChallengeInfo
{
    public RadarChallengeConfiguration configurationInfo;
    public ScoreRadarChallengeInfo scoreInfo;

    public bool completed
    {
        get { return scoreInfo.completed; }
    }

    /// <summary>
    /// Whether the run reaches the minimum average speed.
    /// </summary>
    public bool CheckComplete(ScoreRadarChallengeInfo score)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    /// <summary>
    /// Keeps the run's score when it beats the best one.
    /// </summary>
    public void UpdateScore(ScoreRadarChallengeInfo score)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
