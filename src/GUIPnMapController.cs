using UnityEngine;

/// <summary>
/// Panels shown over the full map, and the start and end of the map scene: once the map is ready
/// it marks the player's place and ends the loading, and when it goes away the map may be opened
/// again.
/// </summary>
public class GUIPnMapController : MonoBehaviour
{
	/// <summary>
	/// True while a panel is open over the map; the map then ignores pan and zoom.
	/// </summary>
	public static bool guiOpened;

	public MyPosition myPosition;

	public GameObject[] panels;

	void OnDisable()
	{
		Singleton<ManagerScenes>.instance.mapOpen = false;
	}

	public void Init()
	{
		HideAll();
		myPosition.Init();
		Singleton<ManagerScenes>.instance.LaunchOnFinishedLoading();
	}

	public void HideAll()
	{
		foreach (GameObject panel in panels)
		{
			NGUITools.SetActive(panel, false);
		}
		guiOpened = false;
	}
}
