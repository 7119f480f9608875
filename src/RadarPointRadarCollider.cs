/*
 * Relays any collider entering the trigger to the parent radar point, reporting the selected car's
 * current velocity.
 */
using UnityEngine;

public class RadarPointRadarCollider : MonoBehaviour {
	private RadarPointRadarChallenge radarPoint;
	
	void Start () {
		radarPoint = GetComponentInParent<RadarPointRadarChallenge>();
	}
	
	void OnTriggerEnter(Collider col){	
		Debug.Log("speed:" + Singleton<ManagerCarLoader>.instance.selectedCarStatus.GetCurrentVelocity());
		radarPoint.RadarPointCompleted(Singleton<ManagerCarLoader>.instance.selectedCarStatus.GetCurrentVelocity());
	}
}
