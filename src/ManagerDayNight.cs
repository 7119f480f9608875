/*
 * Drives a global day/night value from a sine of time and switches groups of light objects as it
 * crosses 0.7. DayNightManager writes the value to the _DayNight shader global every frame and
 * raises OnChangeLightCallback only when the value crosses 0.7. LightDayNightController turns its
 * lights on when the value rises above 0.7 and off when it falls below.
 */
using UnityEngine;

public class DayNightManager : Singleton<DayNightManager> {

	public event ChangeLightCallback OnChangeLightCallback;
	
	public float DayNight;
	public float speed = 10.0f;
	
	/// <summary>
	/// Starts at -1 so the first frame always raises the event, whichever side of the threshold it
	/// falls on.
	/// </summary>
	int isUp = -1;
	void Update () 
	{
		// Maps the sine into [0, 1]. The period is 2π / speed, about 0.63 s at the default speed
		// of 10.
		DayNight = (Mathf.Sin (Time.time * speed) + 1.0f) * 0.5f;
		Shader.SetGlobalFloat ("_DayNight", DayNight);
		
		// A value of exactly 0.7 matches neither branch, so the state holds until it moves off the
		// threshold.
		if (DayNight > 0.7 && isUp != 1) {
			isUp = 1;
			if (OnChangeLightCallback != null)
				OnChangeLightCallback (true);
		} else if (DayNight < 0.7 && isUp != 0) {
			isUp = 0;
			if (OnChangeLightCallback != null)
				OnChangeLightCallback (false);
		}
	}
}


public class LightDayNightController : MonoBehaviour {

	public GameObject[] lights;
	
	void Start () {
		// Removed again in OnDestroy, so a manager that outlives these lights does not call them.
		Singleton<DayNightManager>.instance.OnChangeLightCallback += new ChangeLightCallback (ChangeLightState);
	}

	void OnDestroy () {
		if (Singleton<DayNightManager>.instance != null)
			Singleton<DayNightManager>.instance.OnChangeLightCallback -= new ChangeLightCallback (ChangeLightState);
	}
	
	void ChangeLightState (bool turnOn) {
		if (turnOn) { 
			foreach (GameObject item in  lights) {
				item.SetActive (true);
			}
		} else {
			foreach (GameObject item in  lights) {
				item.SetActive (false);
			}
		}
	}
}
