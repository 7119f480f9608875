/*
 * Toggles three widgets from a PhotoInfo: daily-mission photos show only the special widget, and
 * other photos show the completed marker if completed or the normal photo otherwise.
 */
using UnityEngine;

public class GUIPhotoEntryPoint2DElement : MonoBehaviour
{
	public UIWidget wdPhotoNormal;
	public UIWidget wdPhotoSpecial;
	public UIWidget wdCompleted;
	
	public void SetElementUI(PhotoInfo photoInfo)
	{
		NGUITools.SetActive(this.wdCompleted.gameObject, photoInfo.completed && !photoInfo.isDailyMission);
		NGUITools.SetActive(this.wdPhotoNormal.gameObject, !photoInfo.isDailyMission && !photoInfo.completed);
		NGUITools.SetActive(this.wdPhotoSpecial.gameObject, photoInfo.isDailyMission);
	}
}
