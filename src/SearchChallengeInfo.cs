/// <summary>
/// A search challenge: score at least the minimum points before the time runs out; the best score
/// is kept.
/// </summary>
public class SearchChallengeInfo : ChallengeInfo
{
    public SearchChallengeConfiguration configurationInfo;
    public ScoreSearchChallengeInfo scoreInfo;

    public bool completed
    {
        get { return scoreInfo.completed; }
    }

    /// <summary>
    /// Whether the run reaches the minimum points.
    /// </summary>
    public bool CheckComplete(ScoreSearchChallengeInfo score)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    /// <summary>
    /// Keeps the run's score when it beats the best one.
    /// </summary>
    public void UpdateScore(ScoreSearchChallengeInfo score)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
