using System.Collections.Generic;

/// <summary>
/// Result of a radar run: the speed traps passed, the time taken and the average speed in metres
/// per second.
/// </summary>
[System.Serializable]
public class ScoreRadarChallengeInfo
{
    public List<RadarCheckpointValue> checkpoints = new List<RadarCheckpointValue>();
    public float time;
    public float averageSpeed;
    public bool completed;
}
