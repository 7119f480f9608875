/// <summary>
/// A sprint: reach the last checkpoint within the time limit; the best time is kept.
/// </summary>
public class SprintChallengeInfo : ChallengeInfo
{
    public SprintChallengeConfiguration configurationInfo;
    public ScoreSprintChallengeInfo scoreInfo;

    public override bool completed
    {
        get { return scoreInfo.completed; }
    }

    public override string GetChallengeScore()
    {
        return completed ? Converter.SecondsToRaceTime(scoreInfo.time, true) : "-";
    }

    public override void Load()
    {
        scoreInfo = LoadScore<ScoreSprintChallengeInfo>();
    }

    /// <summary>
    /// Keeps the run's score when it finished faster than the best one.
    /// </summary>
    public void UpdateScore(ScoreSprintChallengeInfo score)
    {
        if (score.completed && (!scoreInfo.completed || score.time < scoreInfo.time))
        {
            scoreInfo = SaveScore(score);
        }
    }
}
