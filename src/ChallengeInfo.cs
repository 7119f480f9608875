using UnityEngine;

/// <summary>
/// Definition of one challenge: its id and kind, the scene that holds it, the key its best score
/// is kept under, its names, whether it has a leaderboard, and its three prizes.
/// </summary>
public class ChallengeInfo : MonoBehaviour
{
    public int challengeID;
    public ChallengeType challengeType;
    public string challengeScene;
    public string playerPrefsKey;
    public string challengeLocalizationKey;
    public string challengeAuxName;
    public bool leaderboards;
    public SlotsThimblerig slotsThimblerig;

    /// <summary>
    /// The best score, formatted for display.
    /// </summary>
    public virtual string GetChallengeScore()
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
