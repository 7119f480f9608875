using UnityEngine;

/// <summary>
/// Holds the map's point-of-interest blips.
/// </summary>
public class BlipsControllerMap : MonoBehaviour
{
	/// <summary>
	/// The blip of the point of interest the player is at (ManagerCarLoader.currentPOIInfo).
	/// </summary>
	public BlipInfo GetCurrenBlipInfoPosition()
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
