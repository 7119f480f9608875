/*
 * On enable, records the native screen resolution for GraphicsModeChanger, turns off vSync, forces
 * LOW quality on devices under 800 MB of RAM, then applies tire-mark settings.
 */
using UnityEngine;


public class QualityManager : Singleton<QualityManager> {

	public Vector2 deviceResolution { get; protected set; }


	void OnEnable () {
		this.deviceResolution = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);
		QualitySettings.vSyncCount = 0;
		if (SystemInfo.systemMemorySize < 800) {
			Singleton<ManagerPlayerSettigns>.instance.quality = Quality.LOW;
			// Analytics are sent only until CheckForceLowMode is set below; a reported size of 0
			// or less still forces LOW and is logged as undetected RAM.
			if (!Singleton<ManagerPlayerPrefs>.instance.GetBool("CheckForceLowMode"))
			{
				Singleton<ManagerAnalitycs>.instance.ForcedToLow(true);
				if (SystemInfo.systemMemorySize <= 0)
				{
					Singleton<ManagerAnalitycs>.instance.DetectedRam(false);
				}
				else
				{
					Singleton<ManagerAnalitycs>.instance.DetectedRam(true);
				}
			}
		} else {
			if (!Singleton<ManagerPlayerPrefs>.instance.GetBool("CheckForceLowMode"))
			{
				Singleton<ManagerAnalitycs>.instance.ForcedToLow(false);
			}
		}

		Singleton<ManagerPlayerPrefs>.instance.SetBool("CheckForceLowMode", true);

		ApplyQuality();
	}

	public void ApplyQuality() {
		GraphicsModeChanger.ChangeTireMarks(Singleton<ManagerPlayerSettigns>.instance.quality);
	}
}
