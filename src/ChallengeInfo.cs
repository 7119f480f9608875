using UnityEngine;

/// <summary>
/// Definition of one challenge: its id and kind, the scene that holds it, the map cluster of its
/// entry point, the key its best score is kept under, its names, whether it has a leaderboard, and
/// its three prizes. Each kind keeps its own best score.
/// </summary>
public abstract class ChallengeInfo : MonoBehaviour
{
    public int challengeID;
    public ChallengeType challengeType;
    public string challengeScene;
    public int cluster;
    public string playerPrefsKey;
    public string challengeLocalizationKey;
    public string challengeAuxName;
    public bool leaderboards;
    public SlotsThimblerig slotsThimblerig;

    /// <summary>
    /// Whether the best run reached the goal.
    /// </summary>
    public abstract bool completed { get; }

    /// <summary>
    /// The best score, formatted for display.
    /// </summary>
    public abstract string GetChallengeScore();

    /// <summary>
    /// Reads the best score kept under playerPrefsKey.
    /// </summary>
    public abstract void Load();

    private string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_" + playerPrefsKey; }
    }

    protected T LoadScore<T>() where T : new()
    {
        T score = new T();
        string json = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
        if (json != string.Empty)
        {
            JsonUtility.FromJsonOverwrite(json, score);
        }
        return score;
    }

    /// <summary>
    /// Saves the score as the best one and returns a copy of it, so the run's own object stays apart.
    /// </summary>
    protected T SaveScore<T>(T score)
    {
        string json = JsonUtility.ToJson(score);
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, json);
        return JsonUtility.FromJson<T>(json);
    }
}
