// Stand-in for iOS Native's Game Center leaderboard types (GK_LeaderboardResult, GK_Leaderboard, GK_Score, GK_TimeSpan, GK_CollectionType): the local player's best score, ranked first.
public enum GK_TimeSpan
{
    TODAY = 0,
    WEEK = 1,
    ALL_TIME = 2
}

public enum GK_CollectionType
{
    GLOBAL = 0,
    FRIENDS = 1
}

public class GK_LeaderboardResult : ISN_Result
{
    public GK_LeaderboardResult(GK_Leaderboard leaderboard, bool isSucceeded) : base(isSucceeded)
    {
        Leaderboard = leaderboard;
    }

    public GK_Leaderboard Leaderboard { get; private set; }
}

public class GK_Leaderboard
{
    readonly GK_Score playerScore;

    public GK_Leaderboard(string id, long bestScore)
    {
        playerScore = new GK_Score(bestScore, 1, id);
    }

    /// <summary>The local player's best score; the only one kept, so its rank is 1 for every span and collection.</summary>
    public GK_Score GetCurrentPlayerScore(GK_TimeSpan timeSpan, GK_CollectionType collection)
    {
        return playerScore;
    }
}

public class GK_Score
{
    public GK_Score(long score, int rank, string leaderboardId)
    {
        LongScore = score;
        Rank = rank;
        LeaderboardId = leaderboardId;
    }

    public long LongScore { get; private set; }

    public int Rank { get; private set; }

    public string LeaderboardId { get; private set; }
}
