/*
 * Drives the pause panel. While it is enabled, it listens for gacha availability and free-gacha
 * claims to show or hide the gacha badge. On enable it shows the top bar and badge, either at once
 * or after an ad preview. Its buttons go to the main menu, resume through
 * GUIControllerGame.OnClosePause, open the gacha, or open the map.
 */
using UnityEngine;
/// <summary>
/// GUI pn pause.
/// </summary>
public class GUIPnPause : MonoBehaviour 
{
/* ATTRIBUTES ************************************************************************************/

	[Header("Boton Ruleta")]
	public UIWidget wdGachaNotification;
	public GUIControllerGame guiControllerGame;
	public GUIWdTopBar guiWdTopBar;

	UIWidget[] elementsToBlock;


/* MONOBEHAVIOURS ********************************************************************************/
	
	void OnEnable()
	{
		RouletteController.OnPrizeTaked += OnPrizeTaked;
		ManagerGacha.OnGachaAvaliable	+= EnableGachaNotification;
		GachaController.OnFreeGachaClaimed	+= DisableGachaNotification;

		// When the remote flag is set, the top bar and badge appear only after the ads chronometer
		// calls back.
		if(Singleton<RemoteConfiguration>.instance.adplacementIngamePause)
		{
			Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions(_ShowPauseCallBack);
		}
		else
		{
			_ShowPauseCallBack();
		}
	}
	
	void OnDisable()
	{
		RouletteController.OnPrizeTaked -= OnPrizeTaked;
		ManagerGacha.OnGachaAvaliable	-= EnableGachaNotification;
		GachaController.OnFreeGachaClaimed	-= DisableGachaNotification;
	}

	/// <summary>
	/// The badge is set from the gacha chronometer's current state, so availability changes that
	/// happened while the panel was disabled still show.
	/// </summary>
	private void _ShowPauseCallBack()
	{
		//BEGIN NONCONSUMABLE 30
		NGUITools.SetActive(guiWdTopBar.gameObject, true);
		//END NONCONSUMABLE 30

		NGUITools.SetActive(wdGachaNotification.gameObject, Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);
	}

	/// <summary>
	/// Backs to menu.
	/// </summary>
	public void BackToMenu()
	{
		Singleton<ManagerAnalitycs>.instance.BackToGarage();

		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU, true);
	}
	/// <summary>
	/// Ons the continue.
	/// </summary>
	public void Continue()
	{
		guiControllerGame.OnClosePause();
		//BEGIN NONCONSUMABLE 30
		NGUITools.SetActive(guiWdTopBar.gameObject, false);
		//END NONCONSUMABLE 30
	}
	/// <summary>
	/// Shows the gacha.
	/// </summary>
	public void ShowGacha()
	{
		//BEGIN NONCONSUMABLE 30
		GUIWdTopBar.instance.ShowGacha();
		//END NONCONSUMABLE 30
	}

	public void CrossPromo()
	{
		Debug.Log("CrossPromo no implementado");
	}

	public void Map()
	{
		// mapOpen is set before LoadMap, so a second press while the map is opening returns early.
		if(Singleton<ManagerScenes>.instance.mapOpen)
			return;

		Singleton<ManagerScenes>.instance.mapOpen = true;
		Singleton<ManagerScenes>.instance.LoadMap();
	}

	public void Offer()
	{
		Debug.Log("Offer no implementado");
	}

	private void OnPrizeTaked(Prize premioGanador)
	{

	}

	private void EnableGachaNotification()
	{
		// Unity's bool test skips the badge if the widget is missing or destroyed.
		if(wdGachaNotification)
		{
			NGUITools.SetActive(wdGachaNotification.gameObject, true);
		}
	}
	
	private void DisableGachaNotification()
	{
		if(wdGachaNotification)
		{
			NGUITools.SetActive(wdGachaNotification.gameObject, false);
		}
	}
}
