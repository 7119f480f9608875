using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Gestiona las caracteristicas del daily reward
/// </summary>
public class GUIPnDailyRewardController : MonoBehaviour
{ 

		[Header ("Widgets de estado")]
		public UIWidget wdRewardReadyElements;

		public UIWidget wdRewardWaitingElements;

		[Header ("Widgets control estado coche disponible")]
		public UIWidget wdFinalReward;

		public UIWidget wdCalendary1;
		public UIWidget wdCalendary2;

	
		[Header ("Chronometro")]
		public UILabel lbCrono;

		[Header ("ScrollView panel")]
		public UIScrollView scrollView;

		[Header ("Dia actual")]
		public UILabel[] lbDay;

		public UILabel lbRewardedDayCount;

		[Header ("Prefabs")]
		public GameObject prefab;

		public UIGrid uiGrid;

		[Header ("Prefabs")]
		public UIWidget wdClaimElements;

		public UIWidget wdCarUnlock;

		private Transform lastElement;
		private List <GUIDailyRewardItem> items = new List <GUIDailyRewardItem > ();



		//Eventos
		void OnEnable ()
		{
				Debug.Log ("GUIPnDailyRewardController.OnEnable::::::::::::::::" + this.gameObject.name);
				// Subscribes before drawing so no event is lost while the panel is open.
				ManagerDailyReward.OnDailyRewardAvaliable += OnDailyRewardAvaliable;
				ManagerDailyReward.OnDailyRewardReload += OnDailyRewardReload;
		
				// The state widgets are set before LoadPanel creates items, so its scroll step is
				// skipped while the list is still empty.
				OnDailyRewardAvaliable ();
				this.LoadPanel ();

				// Adds the back button close action while open; it is removed in OnDisable.
				Singleton<BackButton>.instance.AddAction (CloseDailyReward);
		}

		void OnDisable ()
		{
				ManagerDailyReward.OnDailyRewardAvaliable -= OnDailyRewardAvaliable;
				ManagerDailyReward.OnDailyRewardReload -= OnDailyRewardReload;
		
				// The BackButton singleton can already be destroyed while shutting down, hence the
				// check.
				if (Singleton<BackButton>.instance) {
						Singleton<BackButton>.instance.RemoveAction (CloseDailyReward);
				}
		}
	
	//Actualizar
	void Update(){

		//Chronometro
		if(Singleton<ManagerTime>.instance.isInternetAvailable){
			// Countdown only shown when online; otherwise a dashed placeholder.
			lbCrono.text = Converter.SecondsToHhMmSs (Singleton<ManagerDailyReward>.instance.chronoController.data.timeLeft, false);
		}else{
			lbCrono.text = "--:--";
		}

	}

	//METODOS PRIVADOS
	/// <summary>
	/// Cuando se recibe el evento del daily reward listo
	/// </summary>
	private void OnDailyRewardAvaliable ()
	{
		//Cambiar de calendario a recompensa 
		if (Singleton<ManagerDailyReward>.instance.data.isFirstTime) {
				// While isFirstTime is set, the final car reward replaces both calendars.
				NGUITools.SetActive (this.wdFinalReward.gameObject, true);
				NGUITools.SetActive (this.wdCalendary1.gameObject, false);
				NGUITools.SetActive (this.wdCalendary2.gameObject, false);
		} else {
				NGUITools.SetActive (this.wdFinalReward.gameObject, false);
				NGUITools.SetActive (this.wdCalendary1.gameObject, true);
				NGUITools.SetActive (this.wdCalendary2.gameObject, true);
		}
		
		//Reposicionar
		if (Singleton<ManagerDailyReward>.instance.isDailyRewardAvailable) {
			NGUITools.SetActive (this.wdRewardReadyElements.gameObject, true);
			NGUITools.SetActive (this.wdRewardWaitingElements.gameObject, false);
		} else {
			NGUITools.SetActive (this.wdRewardReadyElements.gameObject, false);
			NGUITools.SetActive (this.wdRewardWaitingElements.gameObject, true);
		}
		// Re-lay out the grid since toggled widgets can change its content.
		this.uiGrid.Reposition ();
		
		//Label day
		for (int i = 0, imax = lbDay.Length; i < imax; i++) {
			lbDay [i].text= Localization.Get("day")+" "+(Singleton<ManagerDailyReward>.instance.data.current+1);
		}

		//Posicionar el scroll
		if (items.Count > 0) {
			// Expects 'current' to be a valid index into items, which holds one item per reward.
			Transform item = items[Singleton<ManagerDailyReward>.instance.data.current].transform;
			CenterScrollOnSelectedCar (item);
		}


		//Boton reclamar
		int dayCount = Singleton<EconomyManager>.instance.dailyRewardDAO.GetNumOfDays () - Singleton<ManagerDailyReward>.instance.data.current - 1;
		if (dayCount > 0) {
			lbRewardedDayCount.text = string.Format (Localization.Get ("daily_reward_car_unlock_msg"), Singleton<EconomyManager>.instance.dailyRewardDAO.GetNumOfDays () - Singleton<ManagerDailyReward>.instance.data.current - 1);
		} else {
			lbRewardedDayCount.text = Localization.Get ("claim_your_new_car");
		}

		// The claim buttons show except in the first-time flow while the car unlock day is
		// CURRENT, where the car unlock widget replaces them.
		if (!Singleton<ManagerDailyReward>.instance.data.isFirstTime || (Singleton<ManagerDailyReward>.instance.data.isFirstTime && Singleton<ManagerDailyReward>.instance.data.actives[Singleton<EconomyManager>.instance.dailyRewardDAO.GetPositionCarUnlock()] != DailyRewardStates.CURRENT)) {
			NGUITools.SetActive (this.wdClaimElements.gameObject, true);
			NGUITools.SetActive (this.wdCarUnlock.gameObject, false);
		} else {
			NGUITools.SetActive (this.wdClaimElements.gameObject, false);
			NGUITools.SetActive (this.wdCarUnlock.gameObject, true);
		}
	}

	//Cuando se manda hacer reload
	private void OnDailyRewardReload ()
	{
		//Destruimos todos los hijos
		for (int i = 0, imax = items.Count; i < imax; i++) {
				// DestroyImmediate removes the old items at once so the new children do not sit
				// beside them during the same Reposition.
				DestroyImmediate (items [i].gameObject);
		}
		items.Clear ();

		//Load
		this.LoadPanel ();
		// Runs after LoadPanel so the state widgets and scroll use the new items.
		this.OnDailyRewardAvaliable ();
	}
	
	//Cierra este panel
	private void CloseDailyReward ()
	{
		Singleton<ManagerDailyReward>.instance.CloseDailyReward ();
	}



	//Carga del panel;
	/// <summary>
	/// Cargar items en el grid
	/// </summary>
	private void LoadPanel ()
	{
		//Creamos los items
		Prize prize;
		// One item per reward, with its index as the day position.
		GameObject clone;
		for (int i = 0, imax = Singleton<ManagerDailyReward>.instance.data.rewards.Length; i < imax; i++) {

				//Cogemos el item
				prize = Singleton<ManagerDailyReward>.instance.data.rewards [i];

				//Lo clonamos
				clone = NGUITools.AddChild (uiGrid.gameObject, prefab);
				// Reasserts the grid as parent after AddChild.
				clone.transform.SetParent (uiGrid.gameObject.transform);
				//Le añadimos los datos
				GUIDailyRewardItem item = clone.GetComponent <GUIDailyRewardItem> ();
				item.Load (prize, i, this);
				items.Add (item);
		}

		this.uiGrid.Reposition ();

		//Posicionar el scroll
		// Requires 'current' inside the rewards range; there is no guard here.
		this.CenterScrollOnSelectedCar (items[Singleton<ManagerDailyReward>.instance.data.current].transform);

	}


	/// <summary>
	/// POST CLAIM: Cuando un claim ha sido realizado, movemos el centro a el item actual
	/// </summary>
	public void CenterPrize ()
	{
			// Recenters on the day index after a claim has moved it.
			this.CenterScrollOnSelectedCar (items [Singleton<ManagerDailyReward>.instance.data.current].transform);
	}

	/// <summary>
	/// Metodo para reclamar (desde el boton reclamar grande)
	/// </summary>
	public void Claim ()
	{
		int length = Singleton<ManagerDailyReward>.instance.data.actives.Length;
		
		for (int i = 0; i < length; i++) {
			// Claims the first CURRENT day; nothing happens if there is none.
			if (Singleton<ManagerDailyReward>.instance.data.actives [i] == DailyRewardStates.CURRENT) {
				items [i].Claim ();
					break;
			}
		}
	}
	/// <summary>
	/// Metodo para reclamar X2
	/// </summary>
	public void ClaimX2 ()
	{
		int length = Singleton<ManagerDailyReward>.instance.data.actives.Length;
		
		for (int i = 0; i < length; i++) {
			// Same search as Claim, for the doubled reward.
			if (Singleton<ManagerDailyReward>.instance.data.actives [i] == DailyRewardStates.CURRENT) {
				items [i].ClaimX2 ();
					break;
			}
		}
	}

	/// <summary>
	/// Centrar en un punto
	/// </summary>
	/// <param name="scrollElementTransform">Scroll element transform.</param>
	public void CenterScrollOnSelectedCar (Transform scrollElementTransform)
	{
		//Cojemos el scrollPanel
		UIPanel panel = NGUITools.FindInParents<UIPanel> (scrollElementTransform.gameObject);

		// Only clipped panels scroll; otherwise only lastElement is updated.
		if (panel != null && panel.clipping != UIDrawCall.Clipping.None) {

				//Cojemos el scrollView en vertical y horizontal
				UIScrollView scrollViewAux = panel.GetComponent <UIScrollView> ();
				
				// Calcular en parent que posicion corresponde al elemento hijo
				Vector3 vector = -panel.cachedTransform.InverseTransformPoint (scrollElementTransform.position);
				
				//Comprobar en que ejes se deven mover
				if (!scrollViewAux.canMoveHorizontally) {
						// A locked axis keeps the panel's current position.
						vector.x = panel.cachedTransform.localPosition.x;
				}
				if (!scrollViewAux.canMoveVertically) {
						vector.y = panel.cachedTransform.localPosition.y;
				}

				//Convertimos los px en aspect ratio - TABLET margins
				float w = Screen.width;
				float h = Screen.height;
				// Example: 1024x768 gives 1.33, 1920x1080 gives 1.78; the wider screen takes the
				// -1910 limit.
				float aspectRatio = w / h;

				// Clamps the scroll target: past 135 it jumps to 250; on wide screens the lower
				// limit is -1910, otherwise -2200.
				if (vector.x > 135f)
						vector.x = 250;
				else if (vector.x < -1910f && aspectRatio > 1.34f)
						vector.x = -1910f;
				else if (vector.x < -2200f)
						vector.x = -2200f;


				//Animamos el cambio
				SpringPanel.Begin (panel.cachedGameObject, vector, 6.0f);

				
		}

		this.lastElement = scrollElementTransform;
	}
	
	public void GoToFinalCar ()
	{
			// Goes to the car with index 14 on the main menu.
			GUIControllerMainMenu.instance.GoToCarFromDaily (14);
		
			//Cerramos el panel
			this.CloseDailyReward ();
	}

}
