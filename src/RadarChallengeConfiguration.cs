/// <summary>
/// Rules of a radar challenge: the time limit in seconds and the average speed to reach, in metres
/// per second.
/// </summary>
[System.Serializable]
public class RadarChallengeConfiguration
{
    public float timeLimit;
    public float minimunAverageSpeed;
}
