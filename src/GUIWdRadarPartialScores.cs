/*
 * Fills a radar checkpoint row: both overloads put the given name into the localized checkpoint
 * format and show the speed as formatted by Converter.MSToCurrentUnits.
 */
using UnityEngine;

public class GUIWdRadarPartialScores : MonoBehaviour {

	public UILabel radarPointLabel;
	public UILabel speedLabel;
	public bool isFinalScore = false;

	public void UpdateSpeedLabel(int name,float speed){
		if(isFinalScore)
			radarPointLabel.text = string.Format(Localization.Get("events_speed_camera_checkpoint"),name);
		else
			radarPointLabel.text = string.Format(Localization.Get("events_speed_camera_checkpoint"),name);
		speedLabel.text = Converter.MSToCurrentUnits(speed, true);
	}

	/// <summary>
	/// Text-name variant, giving the same output as the numeric one.
	/// </summary>
	public void UpdateSpeedLabel(string name, float speed){
		radarPointLabel.text = string.Format(Localization.Get("events_speed_camera_checkpoint"),name);
		speedLabel.text = Converter.MSToCurrentUnits(speed, true);
	}
}
