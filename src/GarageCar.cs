/*
 * Garage car that, on enable, finds its CarInfo in ManagerCarInfo by matching the serialized
 * _carInfoPrefab, passes it to its CarButton, and stays active only if that car is unlocked.
 */
using UnityEngine;

public class GarageCar : MonoBehaviour
{
	private CarInfo _carInfo;
	
	[SerializeField]
	private CarInfo _carInfoPrefab;
	
	public CarInfo carInfo 
	{
		get { return _carInfo; }
		set { _carInfo = value; }
	}
	
	private GarageCarPosition _garagePosition;
	public GarageCarPosition garagePosition 
	{
		get { return _garagePosition; }
		set { _garagePosition = value; }
	}
	
	public CarButton carButton;
	public Rigidbody rb;
	public GameObject carSelector;
	void OnEnable()
	{
		// Find returns null when no car equals _carInfoPrefab, and the lines below then throw on
		// carInfo.
		carInfo = Singleton<ManagerCarInfo>.instance.cars.Find(x => x.Equals(_carInfoPrefab));//because new way of loading (by assetbundles) doesn't preassign prefab references... :S
			
		carButton.carInfo = carInfo;
		if(!carInfo.IsUnlock())
			gameObject.SetActive(false);
		else
			gameObject.SetActive(true);
	}
	
	
	public void SwitchCarSelector()
	{
		carSelector.gameObject.SetActive(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID == carInfo.ID);
	}

}
