/*
 * Marks one radar point: it stores the speed measured on entry, raises a static event heard by
 * every subscribed challenge, and shows or hides its visuals.
 */
using UnityEngine;

[RequireComponent (typeof (RadarPointRadarInfo))]
[DisallowMultipleComponent]
public class RadarPointRadarChallenge : MonoBehaviour {
	public RadarPointRadarInfo info;
	public GameObject visuals;
	public float speedMark;
	
	public delegate void RadarPointRadarChallengeEnter (RadarPointRadarChallenge wayPoint);
	public static event RadarPointRadarChallengeEnter OnRadarPointPass;
	
	void Start () {
		info = GetComponent<RadarPointRadarInfo>();
	}

	/// <summary>
	/// speedMark is set before raising, so handlers read the new speed.
	/// </summary>
	public void RadarPointCompleted(float vel){
		speedMark = vel;
		if (OnRadarPointPass != null){
			OnRadarPointPass(this);
		}
	}
	
	public void ActivateRadarPoint(){
		if (visuals != null){
			visuals.gameObject.SetActive(true);
		}
	}
	
	public void HideRadarPoint(){
		if (visuals != null){
			visuals.gameObject.SetActive(false);
		}
	}
}
