/// <summary>
/// Result of a search run: targets hit and traps hit with their points, and the total, which
/// never goes below zero.
/// </summary>
[System.Serializable]
public class ScoreSearchChallengeInfo
{
    public int positiveHits;
    public float positivePoints;
    public int negativeHits;
    public float negativePoints;
    public float points;
    public bool completed;
}
