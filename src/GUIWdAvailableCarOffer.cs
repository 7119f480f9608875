/*
 * Toggles the discount badge from the discount offer manager's events, and on each car unlock it
 * checks offer availability again. CenterOfferElement shows an offered car in the main-menu
 * garage. When only one entry qualifies it shows that car; otherwise it alternates between the
 * first two entries on each call.
 */
using System.Linq;
using UnityEngine;

public class GUIWdAvailableCarOffer : MonoBehaviour 
{
	public UIWidget wdDiscount;
	public bool discountAvailable;
	/// <summary>
	/// Index of the next offer entry to show when alternating; it cycles 0, 1, 0 and is reset to 0
	/// on each enable.
	/// </summary>
	private int indexAux;

	bool car0IsLocked;
	bool car1IsLocked;
	bool areTheSame;
	bool onlyOneCar;

	private void OnEnable()
	{
		ManagerCarDiscountOffer.OnCarDiscountOfferChange += OnCarDiscountOfferChange;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload += OnCarDiscountOfferReload;
		CarInfo.OnCarInfoUnlocked += OnCarInfoUnlocked;
		if(Singleton<ManagerCarDiscountOffer>.instance.isOfferAvailable())
		{
			OnCarDiscountOfferChange();
		}
		else
		{
			OnCarDiscountOfferReload();
		}
		indexAux = 0;
	}

	private void OnDisable()
	{
		ManagerCarDiscountOffer.OnCarDiscountOfferChange -= OnCarDiscountOfferChange;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload -= OnCarDiscountOfferReload;
		CarInfo.OnCarInfoUnlocked -= OnCarInfoUnlocked;
	}

	private void OnCarInfoUnlocked()
	{
		if(Singleton<ManagerCarDiscountOffer>.instance.isOfferAvailable())
		{
			OnCarDiscountOfferChange();
		}
		else
		{
			OnCarDiscountOfferReload();
		}
	}

	private void OnCarDiscountOfferChange()
	{
		NGUITools.SetActive(wdDiscount.gameObject, true);
		discountAvailable = true;
	}

	private void OnCarDiscountOfferReload()
	{
		NGUITools.SetActive(wdDiscount.gameObject, false);
		discountAvailable = false;
	}

	public void CenterOfferElement()
	{
		CheckDiscountedCars();

		if(onlyOneCar)
		{
			// With one qualifying car, the locked entry is shown (entry 1 whenever entry 0 is
			// unlocked), and the badge is hidden.
			if(car0IsLocked)
			{
				GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[0].carID);
			}
			else
			{
				GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[1].carID);				
			}

			NGUITools.SetActive(wdDiscount.gameObject, false);
		}
		else
		{
			GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[indexAux].carID);
			indexAux++;
			// The index wraps after 1, so only the first two entries are ever cycled.
			if(indexAux > 1)
			{
				indexAux = 0;
			}
		}
	}

	/// <summary>
	/// A missing or null offer entry counts as neither locked nor the same car.
	/// </summary>
	private void CheckDiscountedCars()
	{
		car0IsLocked = car1IsLocked = areTheSame = false;
		if(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[0] != null)
		{
			car0IsLocked = !Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[0].carID, false).IsUnlock();
		}

		// ElementAtOrDefault tolerates a collection with fewer than two entries, where indexing
		// [1] would throw.
		if(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected.ElementAtOrDefault(1) != null)
		{
			car1IsLocked = !Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[1].carID, false).IsUnlock();
		}
		if(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[0] != null && Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected.ElementAtOrDefault(1) != null)
		{
			areTheSame = Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[1].carID == Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[0].carID;
		}
		
		// True when both entries are the same car or exactly one is locked. For example, entry 0
		// locked and entry 1 unlocked gives true; both locked or both unlocked gives false.
		onlyOneCar = (areTheSame || (car0IsLocked && !car1IsLocked) || (!car0IsLocked && car1IsLocked));
		
	}
}
