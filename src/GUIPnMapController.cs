using UnityEngine;

/// <summary>
/// Panels shown over the full map.
/// </summary>
public class GUIPnMapController : MonoBehaviour
{
	/// <summary>
	/// True while a panel is open over the map; the map then ignores pan and zoom.
	/// </summary>
	public static bool guiOpened;

	public void Init()
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}

	public void HideAll()
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
