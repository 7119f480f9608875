/*
 * Shows either the "available" or the "waiting" roulette widget. It refreshes when enabled and
 * whenever the roulette manager or controller raises its event. The same button opens the
 * roulette, or closes it if it is already open.
 */
using UnityEngine;

public class DailyRewardsButton : MonoBehaviour 
{
	public UIWidget wdDailyAvailable;
	public UIWidget wdDailyWaiting;
	public UIWidget wdFade;

	private void OnEnable()
	{
		// Both handlers are added before the first refresh, and OnDisable removes them so a
		// disabled button stops reacting.
		ManagerRoulette.OnRouletteAvaliable += UpdateRoulette;
		RouletteController.OnRouletteClaimed += UpdateRoulette;
		UpdateRoulette();
	}

	private void OnDisable()
	{
		ManagerRoulette.OnRouletteAvaliable -= UpdateRoulette;
		RouletteController.OnRouletteClaimed -= UpdateRoulette;
	}
	
	public void GoToRouletteFree()
	{
		if(!Singleton<ManagerRoulette>.instance.rouletteIsOpen)
		{
			Singleton<ManagerRoulette>.instance.LaunchRoulette();
			GUIWdTopBar.instance.HideAll(true);
			GUIWdTopBar.instance.ResetFlags();
		}
		else
		{
			Singleton<ManagerRoulette>.instance.CloseRoulette();
		}
	}

	public void UpdateRoulette()
	{
		NGUITools.SetActive(wdDailyAvailable.gameObject, Singleton<ManagerRoulette>.instance.isRouletteAvailable);
		NGUITools.SetActive(wdDailyWaiting.gameObject, !Singleton<ManagerRoulette>.instance.isRouletteAvailable);
	}
}
