using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widget del HUD que afecta al menú de inicio de un reto.
/// </summary>
public class GUIWdHUD : MonoBehaviour {
	
	#region referencias UI HUD
	public GUIPnFreeView pnFreeView;
	public UIWidget wdPhotoButton;
	public UISprite spGearFill;
	public UILabel lbSpeed;
	public UILabel lbGear;
	public UILabel lbUnit;
	#endregion
	
	#region notifications report
	[Header("TopNotification")]
	public UIWidget wdTopNotification;
	public UILabel lbTopNotification; 
	[Header("BottomNotification")]
	public UIWidget wdBotNotification;
	public UILabel lbBotNotification; 
	public UILabel lbBotProgress;
	public UILabel icBotNotification;
	public UIWidget wdBotCollectableReward;
	public UIWidget wdBotNotificationTierNotAvailable;
	public UISprite spCollectableTierNot;
	[Header("CarNotification")]
	public UIWidget wdPauseNotification;
	public UILabel lbPausenotificacion;
	#endregion
	
	#region referencias CarSettings
	[Header("CarSettings")]
	public UIWidget wdCarSettings;
	public UILabel icRing;
	public UILabel icCar;
	public UISprite spCarShadow;
	public UIWidget wdPauseButton;
	#endregion	
	#region referencias externas
	public GUIControllerGame guiControllerGame;
	[Header("Elementos para desactivar durante la prueba")]
	public GameObject[] offChallengeElements;
	
	#if !PRODUCTION
	[Header("Elementos para desactivar durante tutorial")]
	public RadarController radarController;
	
	#endif
	#endregion
	
	/// <summary>
	/// Count notification manager.
	/// Usamos un contador debido a que vamos apilando las
	/// notificaciones y queremos poner la notificación del
	/// juego en pausa solamente cuando no tengamos ninguna
	/// notificación en cola o en juego.
	/// </summary>
	private int countNotifications;
	
	// Cronos
	public UIPanel cronos;
	private bool cronosOpen;

	public VehicleAxesCameraController vehicleAxesCameraController;

	#region MonoBehaviour
	/// <summary>
	/// Método ejecutado cuando se activa el script.
	/// Actualiza la interfaz y se suscribe a las notificaciones,
	/// a la ruleta y a la pausa.
	/// </summary>
	void OnEnable() {
		// visual
		UpdateUI();
		UpdatePhotoButton();
		GameNotificationManager.OnLaunchTopNotificationCallBack += LaunchTopNotiffication;
		ManagerRoulette.OnRouletteAvaliable += UpdateUI;

		// Escuchador de pausa
		Scene2GameLogic.OnPause += OnPause;
		// G. notificaciones. El valor de tiempo lo decide el script pero ahora
		// mismo esta en 3 segundos a cada una.
		GameNotificationManager.canPlayTopNotif = true;
		GameNotificationManager.canPlayBottomNotif = true;
		// Asegura que el controlador de cámaras está asignado en el HUD
		if(vehicleAxesCameraController == null) {
			vehicleAxesCameraController = FindObjectOfType<VehicleAxesCameraController>();
		}
	}
	
	/// <summary>
	/// Método ejecutado cuando se desactiva el widget.
	/// </summary>
	void OnDisable() {
		GameNotificationManager.OnLaunchTopNotificationCallBack -= LaunchTopNotiffication;
		ManagerRoulette.OnRouletteAvaliable -= UpdateUI;
		Scene2GameLogic.OnPause -= OnPause;
		ClearNotifications();
	}
	
	/// <summary>
	/// Late update, actualizamos los textos de velocidad y marcha.
	/// </summary>
	void LateUpdate () {
		// Barra de cambio y RPM
		spGearFill.fillAmount = Mathf.Lerp (0f, .6f, Singleton<ManagerCarLoader>.instance.selectedCarStatus.GetEngineRPMZeroOne ());
		lbSpeed.text = Converter.MSToCurrentUnits(Singleton<ManagerCarLoader>.instance.selectedCarInfo.currentCarStatus.GetCurrentVelocity(), false);
		lbGear.text = Singleton<ManagerCarLoader>.instance.selectedCarInfo.currentCarStatus.GetGear();
	}
	#endregion
	
	public void OpenCronos(){
		NGUITools.SetActive (cronos.gameObject, !cronosOpen);
		cronosOpen = !cronosOpen;
	}
	
	#region events and actions
	/// <summary>
	/// Evento es lanzado por el game logic principal
	/// nos indica cuando pausamos o despausamos.
	/// </summary>
	/// <param name="isPause">If set to <c>true</c> is pause.</param>
	void OnPause(bool isPause) {
		UpdateUI();
	}
	
	/// <summary>
	/// Actualiza la interficie de usuario.
	/// </summary>
	void UpdateUI() {
		lbUnit.text = Singleton<ManagerPlayerSettigns>.instance.units.ToString ();
		
		lbPausenotificacion.text = countNotifications + string.Empty;
		wdPauseNotification.gameObject.SetActive(countNotifications > 0 && !Scene2GameLogic.instance.onChallenge);
	}
	#endregion
	
	#region notifications management
	/// <summary>
	/// Lanza una notificación por arriba.
	/// </summary>
	/// <param name="msg">Notificacion sobrecargada con solo un mensaje.</param>
	void LaunchTopNotiffication(string msg) {
		StartCoroutine(launchNotification(msg, wdTopNotification, lbTopNotification));
	}	
	
	/// <summary>
	/// Corrutina de la notificación.
	/// </summary>
	/// <returns>The notification.</returns>
	/// <param name="msg">Message.</param>
	/// <param name="wdNotification">Wd notification.</param>
	/// <param name="labelNotification">Label notification.</param>
	IEnumerator launchNotification(string msg, UIWidget wdNotification, UILabel labelNotification) {
		// Muestra la notificación superior durante 3 segundos,
		// la oculta y lanza la siguiente notificación en cola.
		
		labelNotification.text = msg;
		wdNotification.gameObject.SetActive(true);
		yield return CoroutineUtil.WaitForUnscaledSeconds(3);
		wdNotification.gameObject.SetActive(false);
		GameNotificationManager.LaunchNexTopNotification();
	}
	#endregion
	
	#region challenges methods
	/// <summary>
	/// Actualiza el HUD segun si el juego esta en una prueba o no.
	/// </summary>
	/// <param name="onChallenge">If set to <c>true</c> on challenge.</param>
	public void UpdateHUDChallenge(bool onChallenge){
		for (int i = 0; i < offChallengeElements.Length; i++) {
			offChallengeElements[i].SetActive(!onChallenge);
		}
	}
	#endregion
	
	#region Buttons methods
	/// <summary>
	/// Método que carga el mapa manualmente y con previa comprobación
	/// de seguridad por si el mapa ya está cargado.
	/// </summary>
	public void MapFromRadar() {
		if (Singleton<ManagerScenes>.instance.mapOpen) {
			// La opción del mapa está desactivada, estamos en el mapa:
			// no hacemos nada.
			return;
		}
		
		Singleton<ManagerScenes>.instance.mapFromRadar = true;
		Singleton<ManagerScenes>.instance.mapOpen = true;
		Scene2GameLogic.instance.mapFromRadar = true;
		Scene2GameLogic.instance.Pause();
		Singleton<ManagerScenes>.instance.LoadMap();
	}
	#endregion
	
	#region notificaciones
	/// <summary>
	/// Clears the notifications.
	/// </summary>
	private void ClearNotifications() {
		if (this.wdTopNotification.gameObject != null) {
			this.wdTopNotification.gameObject.SetActive(false);
		}
		
		if (this.wdBotNotification.gameObject != null) {
			this.wdBotNotification.gameObject.SetActive(false);
		}
	}
	#endregion
	
	/// <summary>
	/// Mostrar la ventana del coche..
	/// </summary>
	public void ShowCarSettings() {
		NGUITools.SetActive(wdCarSettings.gameObject, true);
		wdCarSettings.GetComponent<TweenAlpha>().Toggle();
		// Y los botones direccion y marchas
		icCar.GetComponent<TweenColor>().Toggle();
		icRing.GetComponent<TweenColor>().Toggle();
		spCarShadow.GetComponent<TweenAlpha>().Toggle();
	}
	
	public void DisableCarSettings(){
		bool active = !(wdCarSettings.alpha == 0);
		NGUITools.SetActive(wdCarSettings.gameObject, active);
	}
	
	public void SwitchCamera() {
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.ChangeCameraPosition();
		UpdatePhotoButton();
	}

	public void ShowPhotoPanel() {
		Scene2GameLogic.instance.Pause();
		
		GUIControllerGame.instance.HideHUD();
		
		NGUITools.SetActive(pnFreeView.gameObject, true);
		pnFreeView.Initialize(Singleton<ManagerCarLoader>.instance.selectedCarStatus.transform,
		                      vehicleAxesCameraController.gameObject.transform);

		vehicleAxesCameraController.ActiveCamera(false);

		// La tecla back que vuelva a pausa cerrando el panel
		Singleton<BackButton>.instance.AddAction(HidePhotoPanel);
	}
	
	public void HidePhotoPanel() {
		GUIControllerGame.instance.ShowHUD();
		NGUITools.SetActive(GUIControllerGame.instance.guiPnPause.gameObject, true);
		NGUITools.SetActive(GUIControllerGame.instance.persistenElements.gameObject, true);
		pnFreeView.FinalizeCamera();
		NGUITools.SetActive(pnFreeView.gameObject, false);

		NGUITools.SetActive(vehicleAxesCameraController.gameObject, true);
		vehicleAxesCameraController.ActiveCamera(true);

		// Queremos que la tecla de back vuelva a lanzar el panel de pausa, no el de fotografía
		Singleton<BackButton>.instance.RemoveAction(HidePhotoPanel);
		Singleton<BackButton>.instance.RemoveAction(GUIControllerGame.instance.OnPause);
		Singleton<BackButton>.instance.AddAction(GUIControllerGame.instance.OnClosePause);
	}
	
	private void UpdatePhotoButton(){
		if(Singleton<ManagerPlayerSettigns>.instance.carCamera == CarCamera.BACK_CAMERA){
			NGUITools.SetActive(wdPhotoButton.gameObject, true);
		} else {
			NGUITools.SetActive(wdPhotoButton.gameObject, false);
		}
		
		if(Scene2GameLogic.instance.onChallenge){
			NGUITools.SetActive(wdPhotoButton.gameObject, false);
		}
	}
}
