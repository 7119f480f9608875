using System.Collections.Generic;

/// <summary>
/// Result of a sprint run: the checkpoints passed, the total time and the seconds left as points.
/// </summary>
[System.Serializable]
public class ScoreSprintChallengeInfo
{
    public List<CheckpointValue> checkpoints = new List<CheckpointValue>();
    public float time;
    public float points;
    public bool completed;
}
