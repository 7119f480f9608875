/// <summary>
/// A radar challenge: pass the speed traps with an average speed of at least the minimum; the best
/// average is kept, a completed run before any that is not.
/// </summary>
public class RadarChallengeInfo : ChallengeInfo
{
    public RadarChallengeConfiguration configurationInfo;
    public ScoreRadarChallengeInfo scoreInfo;

    public override bool completed
    {
        get { return scoreInfo.completed; }
    }

    public override string GetChallengeScore()
    {
        return scoreInfo.time > 0 ? Converter.MSToCurrentUnits(scoreInfo.averageSpeed, true) : "-";
    }

    public override void Load()
    {
        scoreInfo = LoadScore<ScoreRadarChallengeInfo>();
    }

    /// <summary>
    /// Whether the run reaches the minimum average speed; marks the score so.
    /// </summary>
    public bool CheckComplete(ScoreRadarChallengeInfo score)
    {
        score.completed = score.averageSpeed >= configurationInfo.minimunAverageSpeed;
        return score.completed;
    }

    /// <summary>
    /// Keeps the run's score when it beats the best one.
    /// </summary>
    public void UpdateScore(ScoreRadarChallengeInfo score)
    {
        if (score.completed != scoreInfo.completed ? score.completed : score.averageSpeed > scoreInfo.averageSpeed)
        {
            scoreInfo = SaveScore(score);
        }
    }
}
