/// <summary>
/// Saved state of a mission slot: the progress and state of its mission.
/// </summary>
[System.Serializable]
public class _MissionSlot
{
    public MissionDataPrefs missionDataPrefs = new MissionDataPrefs();
}
