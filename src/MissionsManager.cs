/// <summary>
/// Owns the three mission slots and hands their missions to the MissionRecorder of the scene.
/// </summary>
public class MissionsManager : Singleton<MissionsManager>
{
    public MissionSlot slot1;
    public MissionSlot slot2;
    public MissionSlot slot3;

    public MissionRecorder missionRecorder;

    public bool isMissionCompletedFirstTime;
    public bool mustShowTutorial;

    public void AddMissionsToMissionRecorder()
    {
        throw new System.NotImplementedException("missions, issue 8");
    }

    /// <summary>
    /// Whether any slot holds a completed mission not yet claimed.
    /// </summary>
    public bool MissionReadyToClaim()
    {
        return slot1.data.missionDataPrefs.state == MissionState.COMPLETED
            || slot2.data.missionDataPrefs.state == MissionState.COMPLETED
            || slot3.data.missionDataPrefs.state == MissionState.COMPLETED;
    }

    public void SaveFirstTimeComplete()
    {
        throw new System.NotImplementedException("missions, issue 8");
    }
}
