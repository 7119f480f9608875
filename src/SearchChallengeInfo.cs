/// <summary>
/// A search challenge: score at least the minimum points before the time runs out; the best score
/// is kept, a completed run before any that is not.
/// </summary>
public class SearchChallengeInfo : ChallengeInfo
{
    public SearchChallengeConfiguration configurationInfo;
    public ScoreSearchChallengeInfo scoreInfo;

    public override bool completed
    {
        get { return scoreInfo.completed; }
    }

    public override string GetChallengeScore()
    {
        return scoreInfo.points.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }

    public override void Load()
    {
        scoreInfo = LoadScore<ScoreSearchChallengeInfo>();
    }

    /// <summary>
    /// Whether the run reaches the minimum points; marks the score so.
    /// </summary>
    public bool CheckComplete(ScoreSearchChallengeInfo score)
    {
        score.completed = score.points >= configurationInfo.minimunPoints;
        return score.completed;
    }

    /// <summary>
    /// Keeps the run's score when it beats the best one.
    /// </summary>
    public void UpdateScore(ScoreSearchChallengeInfo score)
    {
        if (score.completed != scoreInfo.completed ? score.completed : score.points > scoreInfo.points)
        {
            scoreInfo = SaveScore(score);
        }
    }
}
