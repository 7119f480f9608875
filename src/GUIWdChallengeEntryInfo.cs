using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// GUILogic del PopUp de inicio de prueba.
/// </summary>
public class GUIWdChallengeEntryInfo : MonoBehaviour {

	#region referencias UI
	[Header("Referencias a las vistas (paneles)")]
	public UIWidget wdChallengeEntryInfo;
	public UILabel lbChallengeName;

	[Header("Referencias Tickets")]
	/// <summary>
	/// El label en el que mostraremos la cantidad de tickets.
	/// </summary>
	public UILabel lbTicketsAmount;
	/// <summary>
	/// El icono de tickets.
	/// </summary>
	public UILabel icTickets;

	[Header("Referencias BestScore")]
	/// <summary>
	/// El label en el que pondremos la mejor puntuacion.
	/// </summary>
	public UILabel lbBestScore;
	public UILabel lbMaxScoreTitle;
	#endregion

	// Referencia al game logic del EntryPoint.
	[HideInInspector]
	public EntryPointGUILogic GUILogic;

	#region referencias Premios
	[Header("Referencias Premios")]
	/// <summary>
	/// Los frames en los que indicaremos los premios de la ruleta de la mystery box.
	/// </summary>
	public GUIWdInfoReward[] guiWdInfoReward;
	#endregion

	// El info del reto.
	private ChallengeInfo chInfo;

	// Clave de la localizacion del reto
	private string tempKeyChallenge;

	// Clave de la localizacion del nombre del reto
	private string tempKeyName;

	#region Monobehaviour
	
	/// <summary>
	/// Suscribe los eventos de carga del reto y de localizacion.
	/// </summary>
	void OnEnable () {
		ManagerScenes.OnFinishedLoadingChallenge += InitializeChallenge;
		Localization.onLocalize += Localize;
	}

	/// <summary>
	/// Elimina las suscripciones a los eventos.
	/// </summary>
	void OnDisable () {
		ManagerScenes.OnFinishedLoadingChallenge -= InitializeChallenge;
		Localization.onLocalize -= Localize;
	}

	/// <summary>
	/// Cuando nos envian a escena 2
	/// </summary>
	/// <param name="challenge">challenge</param>
	void InitializeChallenge (Challenge challenge) {

		// Once the challenge has loaded, the entry popup is hidden at once without its fade.
		wdChallengeEntryInfo.gameObject.SetActive (false);
	}

	/// <summary>
	/// Dado un id, localizamos sus correspondientes frases
	/// </summary>
	void Localize() {
		// Uses the keys stored in SetStartChallengeData, so a language change rebuilds the same
		// name; before that call both keys are null.
		lbChallengeName.text = Localization.Get(tempKeyChallenge) + " " + Localization.Get(tempKeyName);
	}
	#endregion

	/// <summary>
	/// Inicializa la columna izquierda del pop up con los datos.
	/// </summary>
	/// <param name="chInfo">Ch info.</param>
	public void SetStartChallengeData (ChallengeInfo chInfo, int carId){
		this.chInfo = chInfo;

		//challenge name
		lbChallengeName.text = Localization.Get(chInfo.challengeLocalizationKey) + " " + Localization.Get(chInfo.challengeAuxName);
		// The keys are kept so Localize can rebuild the title after a language change.
		tempKeyChallenge = chInfo.challengeLocalizationKey;
		tempKeyName = chInfo.challengeAuxName;

		UpdateTicketsVisual();

		UpdateBestScoreVisual(chInfo.GetChallengeScore());

		//prizes
		List<Prize> rewardPrizes = chInfo.slotsThimblerig.GetRoulettePrizeList();
		int i = 0;
		foreach(GUIWdInfoReward iwdReward in guiWdInfoReward) {
			iwdReward.UpdateItem(rewardPrizes[i]);
			i++;
		
		}
		
	}

	public void SetStartChallengeData (ChallengeInfo chInfo, int carId, ChallengeType challengeType){
		// Radar and Sprint are ranked by time, so the heading reads best time; every other type
		// shows best score.
		if(challengeType == ChallengeType.Radar || challengeType == ChallengeType.Sprint){
			lbMaxScoreTitle.text = Localization.Get ("events_best_time");
			} else {
			lbMaxScoreTitle.text = Localization.Get ("events_score_best");
		}

		// The title is set first and the shared setup then fills in the rest of the popup.
		SetStartChallengeData(chInfo, carId);
		
	}

	/// <summary>
	/// Muestra el panel de inicio de prueba.
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	public void ShowStartChallengePanel(bool active){	
		if (active) {
			NGUITools.SetActive(wdChallengeEntryInfo.gameObject, true);
			// The panel is activated before the fade-in, since a tween on an inactive object does
			// not play.
			wdChallengeEntryInfo.GetComponent<TweenAlpha>().PlayForward();
		} else {
			// Hiding only plays the fade backwards; StartChallengePanelInactive deactivates the
			// panel afterwards.
			wdChallengeEntryInfo.GetComponent<TweenAlpha>().PlayReverse();
		}

	}

	/// <summary>
	/// Desactiva el panel del specific controller cuando ha terminado de ejecutarse el tween.
	/// </summary>
	public void StartChallengePanelInactive() {
		// Deactivates only once the reverse fade has reached alpha zero, so the end of a fade-in
		// leaves the panel visible.
		if (wdChallengeEntryInfo.alpha == 0){
			NGUITools.SetActive(wdChallengeEntryInfo.gameObject, false);
		}
	}
	
	/// <summary>
	/// Cuando pulsa el Play del Pop Up de inicio se señaliza que se comienza el reto.
	/// </summary>
	public void PlayChallengeButton(){
		GUILogic.StartChallenge();
	}
	
	/// <summary>
	/// Cuando pulsa el Cancel del PopUp de inicio de prueba, este desaparece.
	/// </summary>
	public void CloseChallengeButton() {
		ShowStartChallengePanel(false);
	}

	private void UpdateTicketsVisual() {

		// A balance of zero or less greys out the ticket icon and amount.
		if (Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) <= 0) {
			// gris
			icTickets.color = lbTicketsAmount.color = Singleton<GUIUtils>.instance.GrisDeseleccionado;
		} else {
			// blanco
			icTickets.color = lbTicketsAmount.color = Singleton<GUIUtils>.instance.Blanco;
		}
	}

	private void UpdateBestScoreVisual(string bestScore) {
		lbBestScore.text = bestScore;
	}

	/// <summary>
	/// Muestra las leaderboards del reto en el que estemos en ese momento.
	/// </summary>
	public void ShowCurrentLeaderBoards(){
		ChallengeInfo tempChInfo = GUILogic.currentEntryPoint.GetCurrentChallengInfo();
		// Only challenges with leaderboards open the platform leaderboard UI; for the rest the
		// button does nothing.
		if(tempChInfo.leaderboards){
			Singleton<ManagerSocial>.instance.ShowLeaderboardUI(UtilChallenge.GetLeaderBoardID(tempChInfo));
		}
	}

	/// <summary>
	/// Oculta el panel cuando cambia el estado del rewind.
	/// </summary>
	public void OnRewindStateChange(bool rewinding) {
		// El estado del rewind de este controller ya no me importa.
		if (wdChallengeEntryInfo.gameObject.activeSelf) {
			// Hidden directly, without the fade, whatever the rewind state is.
			wdChallengeEntryInfo.gameObject.SetActive(false);
		}
	}

	public void GoToLeaderboard() {
		Singleton<ManagerChallenge>.instance.GoToLeaderboard(chInfo.challengeID);
	}

	
}
