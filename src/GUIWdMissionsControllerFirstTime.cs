/*
 * Shows a marker object for each of the three mission slots once that slot is completed. This only
 * happens while the first completion is not yet recorded and the tutorial must be shown. On enable
 * it hides all markers and then shows the ones already completed. While enabled it listens for
 * MissionSlot completions and shows the matching marker.
 */
using UnityEngine;

public class GUIWdMissionsControllerFirstTime : MonoBehaviour {
    
    /// <summary>
    /// HideAll uses indexes 0 to 2, so this needs at least three entries.
    /// </summary>
    public GameObject[] missionSlots;      // referencia a los 3 retos para mostrar cuando se han completado

    void OnEnable()
    {
        MissionSlot.OnMissionSlotComplete += MissionSlotComplete;
        // Hiding first stops markers from an earlier enable staying visible when their slot is no
        // longer completed.
        HideAll();

        if (!MissionsManager.instance.isMissionCompletedFirstTime && MissionsManager.instance.mustShowTutorial)
        {
            if (MissionsManager.instance.slot1.data.missionDataPrefs.state == MissionState.COMPLETED)
            {
                UpdateUI(0);
            }
            if (MissionsManager.instance.slot2.data.missionDataPrefs.state == MissionState.COMPLETED)
            {
                UpdateUI(1);
            }
            if (MissionsManager.instance.slot3.data.missionDataPrefs.state == MissionState.COMPLETED)
            {
                UpdateUI(2);
            }
        }
    }

    void OnDisable()
    {
        MissionSlot.OnMissionSlotComplete -= MissionSlotComplete;
    }

    public void MissionSlotComplete(MissionSlot slot)
    {
        if (MissionsManager.instance.isMissionCompletedFirstTime || !MissionsManager.instance.mustShowTutorial)
        {
            return;
        }
        // The check order is x, then y, then z. For example, SlotID (0,1,0) shows marker 1, and a
        // SlotID with no component equal to 1 shows nothing.
        if (slot.SlotID.x == 1)
        {
            UpdateUI(0);
        }
        else if (slot.SlotID.y == 1)
        {
            UpdateUI(1);
        }
        else if (slot.SlotID.z == 1)
        {
            UpdateUI(2);
        }
    }

    void UpdateUI(int position)
    {
        NGUITools.SetActive(this.missionSlots[position], true);
    }

    void HideAll()
    {
        NGUITools.SetActive(this.missionSlots[0], false);
        NGUITools.SetActive(this.missionSlots[1], false);
        NGUITools.SetActive(this.missionSlots[2], false);
    }

}
