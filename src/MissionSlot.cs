using UnityEngine;

/// <summary>
/// One of the three mission slots: it gets a mission, runs its time, and pays its reward once
/// when it is claimed.
/// </summary>
public class MissionSlot : MonoBehaviour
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

    /// <summary>
    /// Called by the mission when it reaches its target.
    /// </summary>
    public void MissionCompleted()
    {
        throw new System.NotImplementedException("missions, issue 8");
    }

    /// <summary>
    /// Ends the current mission (claimed, skipped or out of time) and waits for the next one.
    /// </summary>
    public void MissionTimeOut(Analitycs_MISSION_TYPE type, bool isX2)
    {
        throw new System.NotImplementedException("missions, issue 8");
    }

    /// <summary>
    /// Time left of the current state, formatted for display.
    /// </summary>
    public string GetTime()
    {
        throw new System.NotImplementedException("missions, issue 8");
    }

    /// <summary>
    /// Part of the current state's time that is left, from 0 to 1.
    /// </summary>
    public float GetFillTimeAmount()
    {
        throw new System.NotImplementedException("missions, issue 8");
    }
}
