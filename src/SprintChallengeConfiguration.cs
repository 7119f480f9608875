/// <summary>
/// Rules of a sprint: the time limit in seconds.
/// </summary>
[System.Serializable]
public class SprintChallengeConfiguration
{
    public float timeLimit;
}
