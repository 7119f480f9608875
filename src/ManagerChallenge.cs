/// <summary>
/// Holds the challenge definitions, finds them by id or map cluster and reports scores to their
/// leaderboards.
/// </summary>
public class ManagerChallenge : Singleton<ManagerChallenge>
{
    /// <summary>
    /// Set while a challenge is being entered, so it is not entered twice.
    /// </summary>
    public bool enterAChallenge;

    /// <summary>
    /// Lets every entry point offer its challenge, whether the rotation lists it or not.
    /// </summary>
    public bool debugChallenges;

    public EntryPointGUILogic startChallengePanel;

    public ChallengeInfo FindChallengeInfoInstance(int challengeID)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public ChallengeInfo FindChallengeInfoByCluster(int cluster)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void ReportScore(ChallengeInfo challengeInfo, long score)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void GoToLeaderboard(int challengeID)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
