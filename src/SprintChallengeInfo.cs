/// <summary>
/// A sprint: reach the last checkpoint within the time limit; the best time is kept.
/// </summary>
public class SprintChallengeInfo : ChallengeInfo
{
    public SprintChallengeConfiguration configurationInfo;
    public ScoreSprintChallengeInfo scoreInfo;

    public bool completed
    {
        get { return scoreInfo.completed; }
    }

    /// <summary>
    /// Keeps the run's score when it beats the best one.
    /// </summary>
    public void UpdateScore(ScoreSprintChallengeInfo score)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
