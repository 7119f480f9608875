using UnityEngine;

public class MissionTriggerBehaviour : MonoBehaviour {

    public MissionTriggerType missionTriggerType;

    #region events

	public delegate void MissionTriggerAction(MissionTriggerType type);
	public static event MissionTriggerAction OnMissionTriggerTriggered;

	#endregion

	#region methods
	void OnEnable () {
		MissionRecorder.OnMissionTriggerDisabled += DisableTrigger;
		MissionRecorder.OnMissionTriggerEnabled += EnableTrigger;

		//We make sure the truck ramp trigger is always enbale because the trigger is not hidden in this level
		if(missionTriggerType == MissionTriggerType.TRUCK_RAMP)
			EnableTrigger(missionTriggerType);
	}

	void OnDisable () {
		MissionRecorder.OnMissionTriggerDisabled -= DisableTrigger;
		MissionRecorder.OnMissionTriggerEnabled -= EnableTrigger;
	}

	public void TriggerWasTriggered () {
		if (OnMissionTriggerTriggered != null)
			OnMissionTriggerTriggered(missionTriggerType);

		//Si es el tube platform o el truck ramp, desactivamos el trigger para que no se repita
		if(missionTriggerType == MissionTriggerType.TUBE_PLATFORM || missionTriggerType == MissionTriggerType.TRUCK_RAMP)
			triggerReference.gameObject.SetActive(false);
	}

	public void EnableTrigger(MissionTriggerType missionTriggerType) {
		// Every trigger receives the event, so the type filter keeps others unaffected.
		if(missionTriggerType == this.missionTriggerType)
			triggerReference.gameObject.SetActive(true);
	}

	public void DisableTrigger(MissionTriggerType missionTriggerType) {
		if(missionTriggerType == this.missionTriggerType)
			triggerReference.gameObject.SetActive(false);
	}
	#endregion

    public MissionTriggerChild triggerReference;
}
