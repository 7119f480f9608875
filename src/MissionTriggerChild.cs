/*
 * Sends every trigger exit to the linked MissionTriggerBehaviour; trigger entry does nothing.
 */
using UnityEngine;

public class MissionTriggerChild : MonoBehaviour {

    public MissionTriggerBehaviour triggerBehaviour;

	void OnTriggerEnter(Collider other){
	}

    void OnTriggerExit(Collider other){
        triggerBehaviour.TriggerWasTriggered();
    }
}
