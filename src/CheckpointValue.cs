/// <summary>
/// One sprint checkpoint of a run: its name and the time since the previous one (-1 when it was
/// not reached).
/// </summary>
[System.Serializable]
public class CheckpointValue
{
    public string checkpointname;
    public float partialtime;
}
