using UnityEngine;

public static partial class GameScenes
{
    /// <summary>
    /// The missions: MissionsManager with its three slots, each on an object of its own, and the
    /// colours and texts their panels show (GUIUtils).
    /// </summary>
    static partial void AddMissions(GameObject managers)
    {
        managers.AddComponent<GUIUtils>();
        MissionsManager missions = managers.AddComponent<MissionsManager>();
        missions.slot1 = AddMissionSlot(managers, "MissionSlot1", Vector3.right);
        missions.slot2 = AddMissionSlot(managers, "MissionSlot2", Vector3.up);
        missions.slot3 = AddMissionSlot(managers, "MissionSlot3", Vector3.forward);
    }

    static MissionSlot AddMissionSlot(GameObject managers, string name, Vector3 slotID)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(managers.transform);
        MissionSlot slot = go.AddComponent<MissionSlot>();
        slot.SlotID = slotID;
        return slot;
    }
}
