using System.Collections;
using UnityEngine;

/// <summary>
/// Gesiona el comportamiento del prefab de un daily Reward
/// </summary>
public class GUIDailyRewardItem : MonoBehaviour
{
	/// <summary>
	/// Index into the reward data arrays; Load must set it before Refresh or Claim read actives and
	/// rewards.
	/// </summary>
	private int position;

	private Prize prize;

	[Header("Vista")]
	public GUIDayInfo day;
	public GUIPrizeBlueprint blueprint;
	public GUIPrizeHardCurrency hardcurrency;
	public GUIPrizeCarUnlock prizeUnlock;

	public UISprite spGold;
	
	[Header("Fx")]
	public TweenScale tweenScale;

	//Other components
	private GUIPnDailyRewardController panelController;

	private float timeToRefresh;

	//Eventos
	void OnEnable ()
	{
		// Every item listens for the reward-available event so its view follows the new day
		// states.
		ManagerDailyReward.OnDailyRewardAvaliable += RefreshOnClaim;
	}

	void OnDisable ()
	{
		ManagerDailyReward.OnDailyRewardAvaliable -= RefreshOnClaim;
	}

	//Metodos publicos
	/// <summary>
	/// Comprueba el tipo de premio y lo carga en consecuencia
	/// </summary>
	public void Load (Prize prize, int position, GUIPnDailyRewardController panelController)
	{
		this.prize = prize;
		this.position = position;
		
		this.panelController = panelController;
		
		this.Refresh ();
	}

	//Metodos privados
	/// <summary>
	/// Refresca lo visual
	/// </summary>
	private void RefreshOnClaim ()
	{
		// Waits one frame so the manager and the panel finish updating the data before this item
		// redraws.
		StartCoroutine (RefreshOnClaimCoroutine ());
	}
	
	private IEnumerator RefreshOnClaimCoroutine ()
	{
		yield return null;
		this.Refresh ();
	}

	/// <summary>
	/// Comprueba el tipo de premio y lo carga en consecuencia
	/// </summary>
	public void Refresh ()
	{

		//Cojemos el tipo de premio
		switch (prize.prizeType) {

		// Exactly one prize view is active at a time; the other two are hidden in each case.
		case RoulettePrizeType.BLUE_PRINT:
				NGUITools.SetActive (prizeUnlock.gameObject, false);
				NGUITools.SetActive (blueprint.gameObject, true);
				NGUITools.SetActive (hardcurrency.gameObject, false);

				blueprint.Load (prize, Singleton<ManagerDailyReward>.instance.data.actives [position]);
				break;
				
		case RoulettePrizeType.HARD_CURRENCY:				
				NGUITools.SetActive (prizeUnlock.gameObject, false);
				NGUITools.SetActive (blueprint.gameObject, false);
				NGUITools.SetActive (hardcurrency.gameObject, true);
				// Gold pack sprite is chosen by day position, not by amount.
				this.SetGoldAmountSprite ();
				hardcurrency.Load (prize, Singleton<ManagerDailyReward>.instance.data.actives [position]);
				break;
		case RoulettePrizeType.UNLOCK_CAR:				
				NGUITools.SetActive (prizeUnlock.gameObject, true);
				NGUITools.SetActive (blueprint.gameObject, false);
				NGUITools.SetActive (hardcurrency.gameObject, false);
				prizeUnlock.Load (prize, Singleton<ManagerDailyReward>.instance.data.actives [position]);
				break;
		}
		
		// Day label and state widgets are drawn for every prize type.
		day.Load (position);
	}

	/// <summary>
	/// Metodo para recoger este premio
	/// </summary>
	public void Claim ()
	{
		// Only the CURRENT day can be claimed; taps on other days do nothing.
		DailyRewardStates state = Singleton<ManagerDailyReward>.instance.data.actives [position];

		if(state != DailyRewardStates.CURRENT)
			return;
		
		if (prize.prizeType == RoulettePrizeType.UNLOCK_CAR) {
			// Claiming the car unlock day ends the first-time car reward flow.
			Singleton<ManagerDailyReward>.instance.data.isFirstTime = false;
		}
		
		//Claim
		Singleton<ManagerDailyReward>.instance.Claim (false);
		
		//Fx
		tweenScale.enabled = true;
		// Reset before play so the scale effect restarts even if it ran before.
		tweenScale.ResetToBeginning ();
		tweenScale.PlayForward ();

		//Animar el item oculto (si lo es)
		if (prize.prizeType == RoulettePrizeType.BLUE_PRINT && prize.isHide) {
			StartCoroutine (blueprint.HideCorutine ());
		}

		//Centrar la vista
		panelController.CenterPrize ();

		// The sound plays only on a normal claim, not after the x2 video.
		Singleton<GUIAudioController>.instance.PlayAudioClip (GUIAudioClip.gachaReward);
		Singleton<ManagerAnalitycs>.instance.DailyReward( Singleton<ManagerDailyReward>.instance.data.current );
	}

	/// <summary>
	/// Metodo para recoger este premio por duplicado tras ver un video
	/// </summary>
	public void ClaimX2 ()
	{
		// Checked before the video is requested so no ad is shown for a day that cannot be
		// claimed.
		DailyRewardStates state = Singleton<ManagerDailyReward>.instance.data.actives [position];
		
		if(state != DailyRewardStates.CURRENT)
			return;

		Singleton<ManagerAds>.instance.LoadVideoReward (new DoSomethingOnCloseAds (ClaimX2AfterVideo));
	}
	
	private void ClaimX2AfterVideo ()
	{
		// Checked again after the ad closes, because the state can change while the video plays,
		// which blocks a second claim.
		DailyRewardStates state = Singleton<ManagerDailyReward>.instance.data.actives [position];
		
		if(state != DailyRewardStates.CURRENT)
			return;
		
		//Claim
		Singleton<ManagerDailyReward>.instance.Claim (true);
		
		//Fx
		tweenScale.enabled = true;
		tweenScale.ResetToBeginning ();
		tweenScale.PlayForward ();

		//Animar el item oculto (si lo es)
		if (prize.prizeType == RoulettePrizeType.BLUE_PRINT && prize.isHide) {
			StartCoroutine (blueprint.HideCorutine ());
		}

		//Centrar la vista
		panelController.CenterPrize ();

		Singleton<ManagerAnalitycs>.instance.DailyReward( Singleton<ManagerDailyReward>.instance.data.current );
	}

	/// <summary>
	/// Claims only when this day's reward is the car unlock.
	/// </summary>
	public void ClaimIfCarUnlock(){
		if (Singleton<ManagerDailyReward>.instance.data.rewards [position].prizeType == RoulettePrizeType.UNLOCK_CAR) {
			Claim();
		}
	}

	private void SetGoldAmountSprite()
	{
		// Example: position 0 gives mini_pack, 1 and 2 small_pack, 3 medium_pack; 4 and above give
		// definitive_pack.
		switch (position) {
			case 0:
				this.spGold.spriteName = "mini_pack";
				break;
			case 1:
			case 2:
				this.spGold.spriteName = "small_pack";
				break;
			case 3:
				this.spGold.spriteName = "medium_pack";
				break;
			case 4:
			case 5:
				this.spGold.spriteName = "definitive_pack";
				break;
			default:
				this.spGold.spriteName = "definitive_pack";
				break;
		}
	}
}
