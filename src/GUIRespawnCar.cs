/*
 * Shows a respawn button when AxesRepositionCarBehaviour raises its enable event, and hides it
 * after use. ReSpawnEnabled toggles the button and either resets or plays its scale and icon-alpha
 * tweens, so each appearance animates from the start.
 */
using UnityEngine;

/// <summary>
/// GUIRespawn car.
/// </summary>
public class GUIRespawnCar : MonoBehaviour
{
/* ATTRIBUTES ************************************************************************************/

	public UIWidget reSpawnButton;
	public TweenAlpha tweenAlpha;
	public TweenAlpha tweenAlphaIcon;
	public TweenScale tweenScale;
	
/* MONOBEHAVIOUR *********************************************************************************/

	void OnEnable()
	{
		AxesRepositionCarBehaviour.OnResSpawnEnabled += ReSpawnEnabled;
	}

	void OnDisable()
	{
		AxesRepositionCarBehaviour.OnResSpawnEnabled -= ReSpawnEnabled;
	}
	
/* METHODS ***************************************************************************************/

	public void ReSpawnPlayerCar()
	{
		// The selected car is respawned first, then the button is hidden and the alpha tween
		// plays.
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.ReSpawnCar();
		ReSpawnEnabled(false);
		tweenAlpha.PlayForward();
	}

	private void ReSpawnEnabled(bool enabled)
	{
		NGUITools.SetActive(reSpawnButton.gameObject, enabled);
		if(!enabled)
		{
			tweenScale.ResetToBeginning();
			tweenAlphaIcon.ResetToBeginning();
		}
		else
		{
			tweenScale.PlayForward();
			tweenAlphaIcon.PlayForward();
		}
	}
}
