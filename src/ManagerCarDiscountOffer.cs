/*
 * Chooses and persists up to two discounted car offers, one paid in hard currency and one in any
 * other currency, from the economy catalogue. Load reads the catalogue and restores the saved
 * selection, or builds a new one if there is none. ActiveCarOffers and ReloadCarOffers are driven
 * from outside, for example by the IAP chronometer. They rebuild or clear the selection, save it,
 * and raise a static event. The query methods only read dataManager.carOfferSelected, the single
 * shared list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Clase que se encarga de gestionar la oferta de los coches
/// </summary>
public class ManagerCarDiscountOffer : Singleton<ManagerCarDiscountOffer> {
	private string TAG = "ManagerCarDiscountOffer";
    /// <summary>
    /// All offers from the economy catalogue, refreshed on every Load; the selection is drawn from
    /// this list.
    /// </summary>
    private List<CarDiscountOffer> availablesCarOffersInput = new List<CarDiscountOffer>();

	#region variables
	private string PLAYER_PREFS_KEY {
		get {
			return Application.bundleIdentifier + "_" + "ManagerCarDiscountOffer";
		}
	}
	/// <summary>
	/// Persisted as JSON under PLAYER_PREFS_KEY; only carOfferSelected is restored on load.
	/// </summary>
	public _ManagerDiscountCarOffer dataManager = new _ManagerDiscountCarOffer();
	#endregion

	#region events
	public delegate void CarDiscountOfferChangeCallBack ();
	public static event CarDiscountOfferChangeCallBack OnCarDiscountOfferChange;

	public delegate void CarDiscountOfferReloadCallBack ();
	public static event CarDiscountOfferReloadCallBack OnCarDiscountOfferReload;
	#endregion

	#region public methods
	/// <summary>
	/// True when at least one offer is selected, whether or not its car is still locked (see
	/// isOfferAvailable).
	/// </summary>
	public bool isCarOfferAvailable {
		get {
			return dataManager.carOfferSelected != null && dataManager.carOfferSelected.Count > 0;
		}
	}
	#endregion

	void OnEnable () {
		AutoLoad.OnAutoLoadSignal += Load;
	}

	void OnDisable () {
		AutoLoad.OnAutoLoadSignal -= Load;
	}

	void Start () {
		Load ();
	}

	void Save () {
		Singleton<ManagerPlayerPrefs>.instance.SetString (PLAYER_PREFS_KEY, JsonUtility.ToJson (dataManager));
	}

	void Load () {
        availablesCarOffersInput = Singleton<EconomyManager>.instance.carDiscountOfferDAO.GetCarOffers();
        string dataConvert = Singleton<ManagerPlayerPrefs>.instance.GetString (PLAYER_PREFS_KEY, string.Empty);
		// An empty string or "{}" counts as no saved data, so a new selection is built.
		if (dataConvert != string.Empty && dataConvert != "{}") {
            try
            {
                _ManagerDiscountCarOffer dataConverted = new _ManagerDiscountCarOffer ();
                JsonUtility.FromJsonOverwrite (dataConvert, dataConverted);
			    // Only the selected list is copied from the parsed object into the existing
			    // dataManager.
			    dataManager.carOfferSelected = dataConverted.carOfferSelected;
            }
            catch (System.ArgumentException e)
            {
                Logger.LogWarning(TAG, "Elemento mal parseado en Load: " + e.Message);
                // Malformed JSON falls back to a new selection instead of keeping partial data.
                LoadDefault();
            }			
		} else {
			LoadDefault ();
		}
	}

    /// <summary>
    /// Creates the list before ActiveCarOffers runs, because ActiveCarOffers calls Clear on it.
    /// </summary>
    private void LoadDefault () {
        dataManager.carOfferSelected = new List<CarDiscountOffer> ();
		ActiveCarOffers ();
	}


    /// <summary>
    /// Recarga las ofertas
    /// </summary>
    public void ReloadCarOffers () {
        // The offers are cleared and saved but not replaced; listeners are told through
        // OnCarDiscountOfferReload, not OnCarDiscountOfferChange.
        dataManager.carOfferSelected.Clear ();
        Save ();
        if (OnCarDiscountOfferReload != null) {
            OnCarDiscountOfferReload ();
		}
    }

	/// <summary>
	/// Activas ofertas de coches, una por divisa
	/// </summary>
	public void ActiveCarOffers () {
        dataManager.carOfferSelected.Clear ();
        // Runs the blueprint pass first and the hard currency pass second, so the list holds zero,
        // one or two offers.
        GetOfferByType(true);
        GetOfferByType(false);
        Save ();
        if (OnCarDiscountOfferChange != null) {
            OnCarDiscountOfferChange ();
        }
	}


    /// <summary>
    /// Obtiene una oferta por tipo
    /// </summary>
    /// <param name="isBluePrint">If set to <c>true</c> is BLUEPRINT.</param>
    private void GetOfferByType (bool isBluePrint) {
        // The candidate cars are those returned by GetCars(false). The catalogue is then filtered
        // per car by ID and currency side.
        CarInfo[] carsLocked = Singleton<ManagerCarInfo>.instance.GetCars(false);
        List<CarDiscountOffer> lstOfferResult = new List<CarDiscountOffer>();

        if (carsLocked.Length > 0) {
            for (int i = 0, c = carsLocked.Length; i < c; i++) {
                CarInfo carInfo = carsLocked[i];
                // With isBluePrint true, any offer whose currency is not HARD_CURRENCY matches;
                // with false, only HARD_CURRENCY offers match.
                CarDiscountOffer[] founded = Array.FindAll(availablesCarOffersInput.ToArray(), ((CarDiscountOffer x) => x.carID == carInfo.ID && ((isBluePrint && x.currency != CurrencyType.HARD_CURRENCY) || (!isBluePrint && x.currency == CurrencyType.HARD_CURRENCY))));

                for (int j = 0, a = founded.Length; j < a; j++)
                {
                    Price price = Array.Find(carInfo.prices, ((Price x) => x.currency == founded[j].currency));

                    // Skipped when the car has no price in the offer's currency, or that price is
                    // zero.
                    if (price == null || price.amount == 0)
                        continue;

                    // Worked example: a price of 500 and an offerPrize of 100 give 400. A balance
                    // of 350 keeps the offer; a balance of 400 or more drops it, since the player
                    // can already afford the car.
                    float carPrice = price.amount - founded[j].offerPrize;
                    if (Singleton<ManagerBilling>.instance.GetBalance(price.currency) < carPrice)
                    {
                        lstOfferResult.Add(founded[j]);
                    }
                    else
                    {
                        Logger.Log(TAG, "Descartada oferta por tener dinero suficiente para comprar el coche: " + (!isBluePrint ? "HARD CURRENCY" : "BLUEPRINT"));
                    }
                }
            }

            if (lstOfferResult.Count > 0) {
                // Exactly one candidate is taken at random for this currency side.
                dataManager.carOfferSelected.Add (lstOfferResult [AxesRandom.Range (0, lstOfferResult.Count)]);
            } else {
                Logger.Log(TAG, "No se han encontrado ofertas candidatas, por tanto no ofrecemos ofertas de tipo" + (!isBluePrint ? "HARD CURRENCY" : "BLUEPRINT"));
            }
        } else {
            Logger.Log(TAG, "No se han encontrado coches bloqueados, por tanto no ofrecemos ofertas de tipo " + (!isBluePrint ? "HARD CURRENCY" : "BLUEPRINT"));
        }
    }

	/// <summary>
	/// Returns the Offer By given currency, NULL it doesn't have
	/// </summary>
	/// <returns>The offer by currency type.</returns>
	public CarDiscountOffer GetOfferByCurrencyType (CurrencyType currencyType, int carID) {
		// Returns the first selected offer that matches both currency and car, or null.
		foreach (CarDiscountOffer offer in dataManager.carOfferSelected) {
			if (offer.currency == currencyType && offer.carID == carID) {
				return offer;
			}
		}

		return null;
	}

	/// <summary>
	/// Obtiene las ofertas de TODAS las currencies por id de coche (algunos coches por ejemplo se pueden comprar por blueprint o por hard, asi que podran tener cada uno una oferta)
	/// </summary>
	/// <returns>The offers by car identifier.</returns>
	/// <param name="carId">Car identifier.</param>
	public CarDiscountOffer[] GetOffersByCarId (int carId) {
		// A car can have both a blueprint offer and a hard currency offer, so this can return up
		// to two entries.
		return Array.FindAll(dataManager.carOfferSelected.ToArray(), ((CarDiscountOffer x) => x.carID == carId));
	}
    		
	/// <summary>
	/// True only when at least one selected offer points at a car whose IsUnlock is false, so
	/// offers for cars bought since selection don't count.
	/// </summary>
	public bool isOfferAvailable () {
        int lockedCount = 0;
		foreach (CarDiscountOffer offer in dataManager.carOfferSelected) {

            CarInfo searchCar = Singleton<ManagerCarInfo>.instance.GetCarInfoById(offer.carID, false);

            if (!searchCar.IsUnlock())
            {
                lockedCount++;
            }
		}
        return lockedCount > 0;
	}
}
