/*
 * Steps the player through a rotating sequence of store pack offers. It starts with the starter
 * pack, then goes through the available packs in a shuffled order, and ends each round with a
 * random recommended pack. The state lives in _ManagerOfferData and is saved as JSON. AddTime
 * counts down timeToNext, while purchase events and given virtual offers move the sequence forward
 * early. Every move goes through MoveNext, which calls ReloadOffer when the order runs out.
 * OnOfferChange fires whenever a new current offer is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class _ManagerOfferData {
	/// <summary>
	/// Index into orden; -1 means the sequence has not entered the order yet, so the next MoveNext
	/// lands on index 0.
	/// </summary>
	public int currentPos = 0;
	public Offer currentOffert = null;
	public List<CreditStore> orden = new List<CreditStore>();
	/// <summary>
	/// Seconds left on the current offer; when it drops below zero, AddTime advances.
	/// </summary>
	public float timeToNext = -1f;
	/// <summary>
	/// Pack ID of the last offer given; ReloadOffer excludes it from the recommended pick.
	/// </summary>
	public string lastPackBuy = string.Empty;
}

public class ManagerOffer : Singleton<ManagerOffer>, ITimeable {
	public Offer ofertaRecomenda;
	public Offer ofertaInicial=new Offer(CreditStore.PACK_STARTER);
	public Offer[] ofertas = new Offer[]{new Offer(CreditStore.PACK_1), new Offer(CreditStore.PACK_2), new Offer(CreditStore.PACK_3)};

	[HideInInspector]
	public _ManagerOfferData datas;

	private string playerPrefsKey {
		get {
			return Application.bundleIdentifier + "_" + "KEY_OFFER_";
		}
	}

	void Start () {
		Load ();
	}

	#region delegates events
	public delegate void OfferChangeCallBack (Offer offer);
	public static event OfferChangeCallBack OnOfferChange;

	public delegate void OfferPurchaseCallBack (Offer offer);
	public static event OfferPurchaseCallBack OnOfferPurchase;
	#endregion
	void OnEnable () {
		BillingEvents.OnItemMarketPurchaseFinish += OnItemMarketPurchaseFinish;
		BillingEvents.OnStoreInitialized += LoadFirstOffer;
		VirtualOffer.OnGiveVirtualOffer += OnGiveVirtualOffer;

		AutoLoad.OnAutoLoadSignal += Load;
	}

	void OnDisable () {
		BillingEvents.OnItemMarketPurchaseFinish -= OnItemMarketPurchaseFinish;
		BillingEvents.OnStoreInitialized -= LoadFirstOffer;
		VirtualOffer.OnGiveVirtualOffer -= OnGiveVirtualOffer;

		AutoLoad.OnAutoLoadSignal -= Load;
	}

	#region ITimeable implementation

	public void AddTime (double timeAmount) {
		// For example, a timeToNext of 5 with a tick of 6 gives -1, so MoveNext runs and resets
		// the timer to the next offer's time.
		datas.timeToNext -= (float)timeAmount;
		if (datas.timeToNext < 0) {
			MoveNext ();
		}
	}
	#endregion

	void OnItemMarketPurchaseFinish (string id) {
		VirtualMarket currentVirtualOffer = Singleton<ManagerBilling>.instance.GetVirtualItemById (id);

		//Si la compra finalizada no es la oferta, pasamos a la siguiente
		if (currentVirtualOffer.GetType () != typeof(VirtualOffer) && id == datas.lastPackBuy) {
			MoveNext ();
		}
	}

	public void OnGiveVirtualOffer (string id) {
		Offer tempOffer = GetOfferById (id);

		// Only an offer matching the current one advances the sequence; other offers are ignored
		// here.
		if (tempOffer.creditStore == datas.currentOffert.creditStore) {
			datas.lastPackBuy = id;
			
			MoveNext ();

			if (OnOfferPurchase != null) {
				OnOfferPurchase (GetOfferById (id));
			}
		}
	}

	void MoveNext () {
		// Example: orden has 3 entries and currentPos is 2, so the increment gives 3 and a new
		// round starts with ReloadOffer.
		datas.currentPos++;
		if (datas.currentPos >= datas.orden.Count) {
			ReloadOffer ();
		} else {
			datas.currentOffert = Array.Find (ofertas, x => x.creditStore == datas.orden [datas.currentPos]);
			// Unavailable offers are skipped by recursing; the early return leaves the timer and
			// event to the innermost call.
			if (!datas.currentOffert.isAvailable) {
				MoveNext ();
				return;
			}
		}
		datas.timeToNext = datas.currentOffert.time;
		if (OnOfferChange != null) {
			OnOfferChange (datas.currentOffert);
		}
	}

	void ReloadOffer () {
		VirtualCurrencyPack[] packs = Array.FindAll (Singleton<ManagerBilling>.instance.storeAssets.packs, 
			                              x => x.id != datas.lastPackBuy && x.id != "com.aim.cars.mini");
		// ofertaRecomenda keeps its own time, cars and cash; only its pack changes.
		ofertaRecomenda.Update (packs [UnityEngine.Random.Range (0, packs.Length)].creditStore);
		datas.currentOffert = ofertaRecomenda;
		datas.currentPos = -1;

		List<CreditStore> tempOffers = new List<CreditStore>();

		datas.orden.Clear ();
		for (int i = 0; i<ofertas.Length; i++) {
			if (ofertas [i].isAvailable) {
				tempOffers.Add (ofertas [i].creditStore);
			}
		}
		// Shuffles the available packs by drawing a random remaining item each step. For example,
		// [A,B,C] with index 1 gives B, then [A,C] with index 0 gives A, then C.
		for (int i = 0, c = tempOffers.Count; i < c; i++) {
			int randomIndex=UnityEngine.Random.Range (0, tempOffers.Count);
			datas.orden.Add (tempOffers [randomIndex]);
			tempOffers.RemoveAt (randomIndex);
		}

		Save ();
	}

	void Save () {
		Singleton<ManagerPlayerPrefs>.instance.SetString (playerPrefsKey,JsonUtility.ToJson (datas));
	}

	void Load () {
		string dataTemp = Singleton<ManagerPlayerPrefs>.instance.GetString (playerPrefsKey, string.Empty);
		// An empty string or "{}" counts as no saved data.
		if (dataTemp != string.Empty && dataTemp != "{}") {
			_ManagerOfferData dataConvert = new _ManagerOfferData ();
			try
			{
				JsonUtility.FromJsonOverwrite (dataTemp, dataConvert);
				// The fields are copied one by one into the existing datas object instead of
				// replacing it.
				datas.lastPackBuy = dataConvert.lastPackBuy;
				datas.timeToNext = dataConvert.timeToNext;
				datas.currentOffert = dataConvert.currentOffert;
				datas.currentPos = dataConvert.currentPos;
				datas.orden = dataConvert.orden;
			}
			catch(ArgumentException e)
			{
				Logger.LogWarning("ManagerOffer", "Elemento mal parseado en Load: " + e.Message);
				LoadDefault();
			}
		} else {
			LoadDefault ();
		}
	}

	/// <summary>
	/// Runs when the store is initialized: it announces the current offer if it can be bought,
	/// otherwise it advances.
	/// </summary>
	void LoadFirstOffer () {
		if(datas.currentOffert.isAvailable){
			if (OnOfferChange != null) {
				OnOfferChange (datas.currentOffert);
			}
		}else{
			MoveNext ();
		}
	}

	void LoadDefault () {
		// Starts with the starter offer and its time, and keeps the order unshuffled until the
		// first ReloadOffer.
		datas = new _ManagerOfferData ();
		datas.currentOffert = ofertaInicial;
		datas.timeToNext = datas.currentOffert.time;
		datas.orden.Clear ();
		for (int i = 0; i<ofertas.Length; i++) {
			datas.orden.Add (ofertas [i].creditStore);
		}
		datas.currentPos = -1;
	}

	public Offer GetOfferById (string id) {
		Offer tempOffer = null;
		// The starter offer is checked before the regular offers; returns null if no offer matches
		// the pack's CreditStore.
		if (ofertaInicial.creditStore == ManagerBilling.GetCreditTypeByPackId (id)) {
			tempOffer = ofertaInicial;
		} else {
			tempOffer = Array.Find (ofertas, x => x.creditStore == ManagerBilling.GetCreditTypeByPackId (id));
		}
		return tempOffer;
	}

}
