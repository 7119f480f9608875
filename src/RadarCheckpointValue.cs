/// <summary>
/// One speed trap of a radar run: its name, the time since the previous one and the speed
/// measured there, in metres per second.
/// </summary>
[System.Serializable]
public class RadarCheckpointValue
{
    public string radarCheckpointname;
    public float partialtime;
    public float speedMark;
}
