using UnityEngine;

/// <summary>
/// Holds the map's point-of-interest blips (its children).
/// </summary>
public class BlipsControllerMap : MonoBehaviour
{
	/// <summary>
	/// The blip of the point of interest the player is at (ManagerCarLoader.currentPOIInfo).
	/// </summary>
	public BlipInfo GetCurrenBlipInfoPosition()
	{
		string id = Singleton<ManagerCarLoader>.instance.currentPOIInfo.id;
		return System.Array.Find(GetComponentsInChildren<BlipInfo>(), x => x.id == id);
	}
}
