/// <summary>
/// Rules of a gymkhana: the points to reach.
/// </summary>
[System.Serializable]
public class GymkanaChallengeConfiguration
{
    public float minimunPoints;
}
