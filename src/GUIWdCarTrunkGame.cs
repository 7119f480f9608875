using UnityEngine;

public class GUIWdCarTrunkGame : MonoBehaviour 
{
	//component
	public UILabel lbInfo; //amountCollected / amountMax | time
	public UILabel lbCrono;
	public UIPanel trungGamePopUp; //pop-up que se muestra al pulsar el baul desde la calle
	public TweenScale tweenScale;
	
	public UIWidget wdTrunk; //muesta que estamos recolectando objetos a la espera
	public UIWidget wdWaitingTrunk; //muesta que estamos recolectando objetos a la espera
	
	[Header("Tweens wdFullCarTrunk")]
	public TweenAlpha fullTrunkAlfa; //tween alfa usado para hacer fadein-fadeout de desaparicion del wdFullCarTrunk
	public TweenPosition fullTrunkPosition; //tween position usado al hacer la animacion de desaparicion del wdFullCarTrunk
	public TweenScale fullTrunkScale; //tween scale usado al hacer la animacion de desaparicion del wdFullCarTrunk
	
	[Header("ProgressBar")]
	public UISprite fillBar;
	public UISprite spFillCompleted;	//tick verde que se muestra cuando se llena la barra
	
	/* MONOBEHAVIOUR *********************************************************************************/

	void OnEnable()
	{
		CarTrunkChronometer.OnCarTrunkAvailable += ShowProgress;
		ManagerBulleye.OnCollectionableInfoPicked += UpdateCoins;
		
		if(trungGamePopUp)
		{
			NGUITools.SetActive(trungGamePopUp.gameObject, false);
		}
		
		ShowProgress(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
		
		// With no internet and an expired timer the amount cannot be trusted, so dashes are shown.
		if(!Singleton<ManagerTime>.instance.isInternetAvailable && Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft == 0)
		{
			lbInfo.text = "--:--:--";
		}
		else if(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft == 0)
		{
			lbInfo.text = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount.ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size.ToString("N0", Singleton<GUIUtils>.instance.ci);
		}
		
		// The fill ratio uses float division, so for example 30/40 gives 0.75. A trunk size of
		// zero gives Infinity or NaN instead of an exception.
		float amountP = (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount/(float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;
		if(amountP >= 1)
		{
			if(tweenScale)
			{
				tweenScale.PlayForward();
			}
			NGUITools.SetActive(spFillCompleted.gameObject, true);
		}
	}

	void OnDisable()
	{
		CarTrunkChronometer.OnCarTrunkAvailable -= ShowProgress;
		ManagerBulleye.OnCollectionableInfoPicked -= UpdateCoins;
	}

	void FixedUpdate()
	{
		//si el cronometro esta corriendo
		if(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft > 0)
		{
			//decto el cronometro
			NGUITools.SetActive(wdWaitingTrunk.gameObject, true);
			NGUITools.SetActive(wdTrunk.gameObject, false);
			lbCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft, false);
			lbInfo.color = Singleton<GUIUtils>.instance.RojoPrincipal;
		}
		else
		{
			//oculto el cronometro y veo la cantidad obtenida
			NGUITools.SetActive(wdWaitingTrunk.gameObject, false);
			NGUITools.SetActive(wdTrunk.gameObject, true);
			lbInfo.color = Singleton<GUIUtils>.instance.Blanco;
		}
	}

	public void OpenPopUP()
	{

		// The pop-up pauses the game, so ClosePopPup must be the one to resume it.
		NGUITools.SetActive(trungGamePopUp.gameObject, true);
		Scene2GameLogic.instance.Pause();
	}

	public void ClosePopPup()
	{
		Scene2GameLogic.instance.EndPause();
		NGUITools.SetActive(trungGamePopUp.gameObject, false);
	}
	
	private void UpdateCoins(BulleyeInfo info)
	{
		// The reward is capped at the space left; for example size 100, amount 95 and reward 10
		// adds only 5.
		int reward =  Singleton<ManagerBulleye>.instance.GetRewardByType(info.type).amount;
		
		if(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount + Singleton<ManagerBulleye>.instance.GetRewardByType(info.type).amount > Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size)
		{
			reward = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size - Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount; 
		}
		
		Singleton<GUIUtils>.instance.ChangeCurrencyEffect(
		lbInfo,
		Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount,
		reward,
		"/" + Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size.ToString("N0", Singleton<GUIUtils>.instance.ci),
		string.Empty,
		1
		);
		
		lbInfo.GetComponent<TweenScale>().PlayForward();
		
		// amountP uses the amount before this reward is added, and the fill bar animates from it
		// by the reward's share.
		float amountP = (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount/(float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;
		float amountPacum = (float)reward/(float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;
		// The full effects fire when the pickup reaches or passes the trunk size.
		if(amountP + amountPacum >= 1)
		{
			tweenScale.PlayForward();
			NGUITools.SetActive(spFillCompleted.gameObject, true);
			PlayFullTrunkEffect();
		}
		
		Singleton<GUIUtils>.instance.ChangeFillEffect(fillBar, amountP, amountPacum, 2);
	}
	
	//callbacks
	private void ShowProgress(CarInfo carInfo)
	{
		lbInfo.text = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount.ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size.ToString("N0", Singleton<GUIUtils>.instance.ci);
		
		// An empty trunk snaps the bar to zero rather than animating.
		if(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount > 0)
		{
			Singleton<GUIUtils>.instance.ChangeFillEffect(
			fillBar, 
			0,
			(float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount / (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size, 
			2
			);
		}
		else
		{
			fillBar.fillAmount = 0;
		}
		
		// ShowProgress always clears the completed state; OnEnable turns it back on afterwards
		// when the trunk is full.
		NGUITools.SetActive(spFillCompleted.gameObject, false);
		ResetFullTrunkEffect();
	}
	/// <summary>
	/// Resets the full trunk effect.
	/// </summary>
	/// <remarks>
	/// Resetea los elemento asociados al efecto de baul lleno.
	/// </remarks>
	public void ResetFullTrunkEffect()
	{
		fullTrunkAlfa.ResetToBeginning();
		fullTrunkPosition.ResetToBeginning();
		fullTrunkScale.ResetToBeginning();
	}
	/// <summary>
	/// Plaies the full trunk effect.
	/// </summary>
	/// <remarks>
	/// Dispara la animacion de baul lleno.
	/// </remarks>
	[ContextMenu("PlayFullTrunkEffect")]
	public void PlayFullTrunkEffect()
	{
		// The full-trunk animation plays only once the first-time trunk-full tutorial step is
		// complete.
		if(!Singleton<ManagerTutorial>.instance.infoFirstTimeTrunkFullInGame.isComplete)
			return ; 

		fullTrunkAlfa.PlayForward();
		fullTrunkPosition.PlayForward();
		fullTrunkScale.PlayForward();
	}
}
