using UnityEngine;
using System;


/// <summary>
/// Script de la ventana de recompensas del maletero
/// </summary>
public class GUIWdCarTrunkPopUp : MonoBehaviour {

   
	#region UI References
	[Header("Widgets")]
	public GameObject wdTimer;
	public GameObject wdProgress;
	public UIWidget wdBtClose;
	#endregion
	#region UI References
	[Header("UI References")]
	public UILabel lbTimeLeft;
	public UILabel icWifi;
	public UILabel lbAmount;
	public UILabel lbReward;
	#endregion

	#region ProgressBar
	[Header("ProgressBar")]
	public UISprite fillBar;
	#endregion

	private float conversionFactor;

	#region Monobehaviour
	/// <summary>
	/// Método que se ejecuta al activar el panel
	/// </summary>
	void OnEnable() {
		// Runs before the chronometer check so the tutorial opening hides the close button and
		// clears the back-button stack; the flag is reset so only the first opening does this.
		if (Singleton<ManagerTutorial>.instance.carTrunk) {//si el tutorial de recompensa esta activo se desactiva la X
			NGUITools.SetActive (wdBtClose.gameObject, false);
			Singleton<BackButton>.instance.Clear ();
			Singleton<ManagerTutorial>.instance.carTrunk = false;
		}

		// Subscribed on every enable and removed in OnDisable, so a full trunk reported while the
		// popup is open switches it from timer to progress.
		CarTrunkChronometer.OnCarTrunkAvailable += ShowProgress;
		
		// al abrir el panel capturamos el factor de conversion de badges a medallas
		conversionFactor = Singleton<EconomyManager>.instance.carDAO.GetConversionFactorBadgesSC();

		// A time left of exactly zero means the trunk is ready; any other value keeps the
		// countdown visible.
		if(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft == 0) {
			ShowProgress ();
		} else {
			ShowTimer ();
		}
		
		lbAmount.text = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount.ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size.ToString("N0", Singleton<GUIUtils>.instance.ci);
		// Amount over trunk size gives the fill, e.g. 30 / 120 = 0.25; a trunk size of zero would
		// give infinity or NaN instead of a 0..1 value.
		fillBar.fillAmount = (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount / (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;
		// aplicamos el factor que hemos guardado y mostramos las medallas en lugar de badgers
		lbReward.text = ((int)(conversionFactor * Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount)).ToString("N0", Singleton<GUIUtils>.instance.ci);
	}

	/// <summary>
	/// Método que se llama al desactivar la ventana.
	/// </summary>
	void OnDisable() {
		CarTrunkChronometer.OnCarTrunkAvailable -= ShowProgress;
	}

	/// <summary>
	/// Método que se ejecuta en cada frame: actualiza el tiempo restante y el icono de conexión.
	/// </summary>
	void Update() {
		// Recomputed every frame because the chronometer keeps counting while the popup stays
		// open.
		lbTimeLeft.text = Converter.SecondsToHhMmSs(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft, false);
		// The wifi icon appears only while there is no connection.
		NGUITools.SetActive (icWifi.gameObject, !Singleton<ManagerTime>.instance.isInternetAvailable);
	}
	#endregion
	/// <summary>
	/// Muestra la barra de progreso y oculta el temporizador.
	/// </summary>
	/// <param name="carInfo">Car info.</param>
	private void ShowProgress(CarInfo carInfo = null) {
		NGUITools.SetActive (wdTimer.gameObject, false);
		NGUITools.SetActive (wdProgress.gameObject, true);
	}

	private void ShowTimer() {
		NGUITools.SetActive (wdTimer.gameObject, true);
		NGUITools.SetActive (wdProgress.gameObject, false);
	}

	#region buttons
	/// <summary>
	/// Método que llama vuelve al garaje al pinar en el botón SHOP
	/// </summary>
	public void GoToGaraje() {
		// The car id and flag are set before the scene load so the main menu can open straight on
		// this car's details.
		Singleton<ManagerScenes>.instance.idCarToShow = Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID;
		Singleton<ManagerScenes>.instance.goToCarDetails = true;
		// el timescale=0 provocaba que no se ejecutara la animacion del boton de mapa
		Time.timeScale = 1f;
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU, true);
	}

	/// <summary>
	/// Método que se llama al pulsar el botón de reclamar: paga la recompensa que muestra lbReward.
	/// </summary>
	public void Claim() {
		Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.Claim (new Price ((int)(conversionFactor * Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount), CurrencyType.HARD_CURRENCY));
	}
	#endregion
}
