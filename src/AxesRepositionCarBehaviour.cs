using UnityEngine;

/// <summary>
/// Puts the car back on the road at its last safe point; tells the HUD when respawn is available.
/// </summary>
public class AxesRepositionCarBehaviour : MonoBehaviour
{
	public delegate void ResSpawnEnabledCallBack(bool enabled);

	public static event ResSpawnEnabledCallBack OnResSpawnEnabled;

	public void ReSpawn()
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}

	public void ResetPoints()
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
