/// <summary>
/// Challenge helpers.
/// </summary>
public static class UtilChallenge
{
    public static string GetLeaderBoardID(ChallengeInfo challengeInfo)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
