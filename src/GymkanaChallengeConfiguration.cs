/// <summary>
/// Rules of a gymkhana: the time limit in seconds and the points to reach.
/// </summary>
[System.Serializable]
public class GymkanaChallengeConfiguration
{
    public float timeLimit;
    public float minimunPoints;
}
