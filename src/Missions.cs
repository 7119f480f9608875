/*
 * Defines the data behind every mission: a serializable fixed definition, a serializable progress
 * record, and the Mission base component whose virtual methods subclasses override to turn input
 * into progress.
 */
using UnityEngine;

[System.Serializable]
public class MissionDataPrefs
{
    /// <summary>
    /// Progress so far; most subclasses clamp it to targetValue on completion.
    /// </summary>
    public float currentValue;
    public MissionState state = MissionState.UNASSIGNED;

    //REWARDS
    public Price rewardData;
}

/// <summary>
/// Fixed definition of one mission. Subclasses read auxiliarValue differently: destroy missions
/// treat it as a breakable type, and burnout missions store it on completion.
/// </summary>
[System.Serializable]
public class MissionData
{
    public int id;
    public MissionType mission;
    public float targetValue;
    public float auxiliarValue;
    public Vector3 slotAssign;
    public bool blockedForDebug;
    public Price[] rewards;
    public float timeWait;
    public float timeGame;
    
    public MissionData(int id, MissionType mission, float targetValue, float auxiliarValue, float timeWait, float timeGame, Vector3 slotAssign, Price[] rewards)
    {
        this.id = id;
        this.mission = mission;
        this.targetValue = targetValue;
        this.auxiliarValue = auxiliarValue;
        this.timeWait = timeWait;
        this.timeGame = timeGame;
        this.slotAssign = slotAssign;

        if (blockedForDebug)
        {
            this.slotAssign = Vector3.zero;
        }
        this.rewards = rewards;
    }
}

public class Mission : MonoBehaviour
{
    public MissionData missionData;
    public MissionDataPrefs missionDataPrefs;
    public MissionSlot missionSlot;

    public virtual void RecordProgress(float progress) { }

    public virtual bool CheckProgress()
    {
        return false;
    }

    /// <summary>
    /// Zeroes progress, sets UNASSIGNED and clears the slot, so subclass RecordProgress ignores
    /// input until the state is IN_PROGRESS again.
    /// </summary>
    public virtual void ResetProgress()
    {
        missionDataPrefs.currentValue = 0;
        missionDataPrefs.state = MissionState.UNASSIGNED;
        missionSlot = null;
    }

    public void AssignSlot(MissionSlot slot)
    {
        missionSlot = slot;
    }

    /// <summary>
    /// Afterwards the mission and slot.data share one prefs object, so progress recorded here shows
    /// through the slot's data.
    /// </summary>
    public void Load(MissionSlot slot)
    {
        missionSlot = slot;
        missionDataPrefs = slot.data.missionDataPrefs;
    }
}
