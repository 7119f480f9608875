/*
 * Shows the on-screen steering widget that matches the player's drive setting: nothing for
 * ACCELEROMETER, only the wheel for STEERING_WHEEL, and only the arrows for any other value. The
 * display is set on enable and again on every Scene2GameLogic pause event, and it stays subscribed
 * only while enabled.
 */
using UnityEngine;
/// <summary>
/// GUI car drive controller.
/// </summary>
public class GUICarDriveController : MonoBehaviour 
{
/* ATTRIBUTES ************************************************************************************/
	
	public UIWidget wdArrows;
	public UIWidget wdSteeringWheel;
	
/* MONOBEHAVIOR **********************************************************************************/

	void OnEnable()
	{
		Scene2GameLogic.OnPause += OnPause;
		UpdateUI();
	}
	
	void OnDisable()
	{
		Scene2GameLogic.OnPause -= OnPause;
	}
	
/* AUX *******************************************************************************************/

	void OnPause(bool isPause)
	{
		// The pause flag is ignored, so pausing and resuming both re-read the drive setting.
		UpdateUI();
	}

	void UpdateUI()
	{
		// Each branch sets both widgets, so a previous state never lingers.
		if(Singleton<ManagerPlayerSettigns>.instance.driveControl == DriveControl.ACCELEROMETER)
		{
			NGUITools.SetActive(wdArrows.gameObject, false);
			NGUITools.SetActive(wdSteeringWheel.gameObject, false);
		}
		else if(Singleton<ManagerPlayerSettigns>.instance.driveControl == DriveControl.STEERING_WHEEL)
		{
			NGUITools.SetActive(wdArrows.gameObject, false);
			NGUITools.SetActive(wdSteeringWheel.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(wdArrows.gameObject, true);
			NGUITools.SetActive(wdSteeringWheel.gameObject, false);
		}
	}
}
