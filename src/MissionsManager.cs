using UnityEngine;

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
    public bool mustShowTutorial = true;

    private string KEY_FIRST_TIME_COMPLETE
    {
        get { return Application.bundleIdentifier + "_MissionsManager_FIRST_TIME_COMPLETE"; }
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }

    void Start()
    {
        Load();
    }

    void Load()
    {
        isMissionCompletedFirstTime = Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_FIRST_TIME_COMPLETE, false);
    }

    /// <summary>
    /// Hands every mission in progress to missionRecorder, so the scene's events advance it.
    /// </summary>
    public void AddMissionsToMissionRecorder()
    {
        foreach (MissionSlot slot in new[] { slot1, slot2, slot3 })
        {
            if (slot.data.missionDataPrefs.state == MissionState.IN_PROGRESS)
            {
                missionRecorder.AddActiveMission(slot.mission);
            }
        }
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

    /// <summary>
    /// Keeps that a completed mission was seen, so the first-time marks stop showing.
    /// </summary>
    public void SaveFirstTimeComplete()
    {
        if (MissionReadyToClaim())
        {
            isMissionCompletedFirstTime = true;
            Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_FIRST_TIME_COMPLETE, true);
        }
    }
}
