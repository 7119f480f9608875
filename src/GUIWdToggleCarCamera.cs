/*
 * Toggle is checked only when its carCamera matches the saved setting.
 */
using UnityEngine;

public class GUIWdToggleCarCamera : UIToggle
{
	public CarCamera carCamera;

	public void UpdateGUI ()
	{
		value = carCamera == Singleton<ManagerPlayerSettigns>.instance.carCamera;
	}
}
