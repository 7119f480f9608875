using UnityEngine;

/// <summary>
/// One of the three mission slots: it gets a mission, runs its time (ticked by ManagerTime), and
/// ends it once, when it is claimed, skipped or out of time; its state is kept through
/// ManagerPlayerPrefs.
/// </summary>
public class MissionSlot : MonoBehaviour, ITimeable
{
    public delegate void MissionSlotCallBack(MissionSlot slot);

    public static event MissionSlotCallBack OnMissionSlotComplete;
    public static event MissionSlotCallBack OnMissionSlotTimeOut;

    /// <summary>
    /// Which slot this is, as a 1 in x, y or z for the first, second or third.
    /// </summary>
    public Vector3 SlotID;

    public _MissionSlot data;

    public Mission mission;

    private bool saveStopped;

    private string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_MissionSlot_" + (int)(SlotID.x + 2 * SlotID.y + 3 * SlotID.z); }
    }

    private MissionRecorder recorder
    {
        get { return Singleton<MissionsManager>.instance.missionRecorder; }
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
    }

    void Start()
    {
        Load();
    }

    void OnStopSave(bool mustStopToSave)
    {
        saveStopped = mustStopToSave;
    }

    /// <summary>
    /// Reads the saved slot, or gives the slot its first mission when nothing was saved.
    /// </summary>
    void Load()
    {
        if (mission && recorder)
        {
            recorder.RemoveActiveMission(mission);
        }

        data = new _MissionSlot();
        string json = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
        if (json != string.Empty)
        {
            JsonUtility.FromJsonOverwrite(json, data);
            SetMission(Singleton<EconomyManager>.instance.missionDAO.GetMissionById(data.missionId));
        }
        else
        {
            AssignMission();
        }
    }

    void Save()
    {
        if (!saveStopped)
        {
            Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(data));
        }
    }

    /// <summary>
    /// Starts a random mission of this slot, with one of its rewards and its whole time.
    /// </summary>
    void AssignMission()
    {
        MissionData missionData = Singleton<EconomyManager>.instance.missionDAO.GetRandomMission(SlotID);
        data.missionDataPrefs.currentValue = 0;
        data.missionDataPrefs.state = MissionState.IN_PROGRESS;
        data.missionDataPrefs.rewardData = missionData.rewards[AxesRandom.Range(0, missionData.rewards.Length)];
        data.timeLeft = missionData.timeGame;
        SetMission(missionData);
        Save();
    }

    /// <summary>
    /// Puts the mission's component on the slot, sharing the slot's prefs, and hands it to the
    /// scene's recorder while it is in progress.
    /// </summary>
    void SetMission(MissionData missionData)
    {
        if (mission)
        {
            Destroy(mission);
        }
        mission = (Mission)gameObject.AddComponent(MissionClass(missionData.mission));
        mission.missionData = missionData;
        mission.Load(this);
        data.missionId = missionData.id;

        if (data.missionDataPrefs.state == MissionState.IN_PROGRESS && recorder)
        {
            recorder.AddActiveMission(mission);
        }
    }

    static System.Type MissionClass(MissionType type)
    {
        switch (type)
        {
            case MissionType.DRIVEN_DISTANCE: return typeof(MissionDriveDistance);
            case MissionType.DRIFT_DISTANCE: return typeof(MissionDriftDistance);
            case MissionType.JUMP_TIME: return typeof(MissionJumpTotalTime);
            case MissionType.JUMP_TIME_AT_ONCE: return typeof(MissionJumpTimeAtOnce);
            case MissionType.PHOTO_COUNTER: return typeof(MissionPhotoCount);
            case MissionType.CUSTOMIZE_CAR: return typeof(MissionCustomizeCar);
            case MissionType.DESTROY_BREAKABLES: return typeof(MissionDestroyObject);
            case MissionType.JUMP_COUNT: return typeof(MissionJumpCount);
            case MissionType.SPEED_LIMIT_TIME: return typeof(MissionSpeedLimitTime);
            case MissionType.SCRATCH_COUNT: return typeof(MissionScratchCount);
            case MissionType.JUMP_TRUCK: return typeof(MissionJumpTruck);
            case MissionType.JUMP_DOUGHNUT: return typeof(MissionJumpDoughnut);
            case MissionType.JUMP_TUBE_PLATFORM: return typeof(MissionJumpTubePlatform);
            case MissionType.COMPLETE_CHALLENGE_COUNT: return typeof(MissionCompleteChallengeCount);
            case MissionType.BULLEYE_COUNT: return typeof(MissionBullEyeCount);
            case MissionType.BULLEYE_REWARD_COUNT: return typeof(MissionBullEyeRewardCount);
            case MissionType.BURNOUT_TIME_AT_ONCE: return typeof(MissionBurnoutTimeAtOnce);
            default: return typeof(MissionRepairCar);
        }
    }

    /// <summary>
    /// Called by the mission when it reaches its target; the slot's time stops until it is claimed.
    /// </summary>
    public void MissionCompleted()
    {
        Save();
        if (OnMissionSlotComplete != null)
        {
            OnMissionSlotComplete(this);
        }
    }

    /// <summary>
    /// Ends the current mission (claimed, skipped or out of time) and waits for the next one.
    /// </summary>
    public void MissionTimeOut(Analitycs_MISSION_TYPE type, bool isX2)
    {
        Logger.Log("MissionSlot", "Mission " + mission.missionData.id + " " + type + (isX2 ? " x2" : string.Empty));
        EndMission();
    }

    void EndMission()
    {
        if (recorder)
        {
            recorder.RemoveActiveMission(mission);
        }
        mission.ResetProgress();
        data.missionDataPrefs.state = MissionState.WAITING;
        data.timeLeft = mission.missionData.timeWait;
        Save();

        if (OnMissionSlotTimeOut != null)
        {
            OnMissionSlotTimeOut(this);
        }
    }

    /// <summary>
    /// Counts down a mission in progress (which then times out) or the wait before the next one;
    /// time left over goes on to the next state, so a long absence can pass several of them.
    /// </summary>
    public void AddTime(double timeAmount)
    {
        if (data.missionDataPrefs.state != MissionState.IN_PROGRESS && data.missionDataPrefs.state != MissionState.WAITING)
        {
            return;
        }

        data.timeLeft -= (float)timeAmount;
        while (data.timeLeft <= 0)
        {
            float over = data.timeLeft;
            if (data.missionDataPrefs.state == MissionState.IN_PROGRESS)
            {
                Logger.Log("MissionSlot", "Mission " + mission.missionData.id + " out of time");
                EndMission();
            }
            else
            {
                AssignMission();
            }
            data.timeLeft += over;
        }
        Save();
    }

    /// <summary>
    /// Time left of the current state, formatted for display.
    /// </summary>
    public string GetTime()
    {
        return Converter.SecondsToHhMmSs(data.timeLeft, false);
    }

    /// <summary>
    /// Part of the current state's time that is left, from 0 to 1.
    /// </summary>
    public float GetFillTimeAmount()
    {
        return data.timeLeft / (data.missionDataPrefs.state == MissionState.WAITING ? mission.missionData.timeWait : mission.missionData.timeGame);
    }
}
