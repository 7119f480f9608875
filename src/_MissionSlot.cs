/// <summary>
/// Saved state of a mission slot: its mission, the mission's progress and state, and the seconds
/// left of that state (to reach the target, or before the next mission).
/// </summary>
[System.Serializable]
public class _MissionSlot
{
    public MissionDataPrefs missionDataPrefs = new MissionDataPrefs();
    public int missionId;
    public float timeLeft;
}
