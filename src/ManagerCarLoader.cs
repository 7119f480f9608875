using UnityEngine;

/// <summary>
/// Holds the car the player drives and the point where it appears, and spawns it in the game scene.
/// </summary>
public class ManagerCarLoader : Singleton<ManagerCarLoader>
{
	public delegate void CarInstantiatedCallBack(Transform selectedCarTransform);

	public static event CarInstantiatedCallBack OnCarInstantiated;

	/// <summary>
	/// One prefab per car, found by its CarStatus.carID.
	/// </summary>
	public CarStatus[] carPrefabs;

	public CarInfo selectedCarInfo { get; set; }

	public CarStatus selectedCarStatus { get; set; }

	public Transform selectedCarTransform { get; set; }

	/// <summary>
	/// Null until a scene sets it; the game scene then spawns the car at its spawnPoint.
	/// </summary>
	public PointInteractionable lastPointInteractionable { get; set; }

	/// <summary>
	/// The point of interest the player entered (garage, workshop, store), or null while driving.
	/// </summary>
	public POIInfo currentPOIInfo { get; set; }

	/// <summary>
	/// Spawns the selected car at lastPointInteractionable at once and sets selectedCarTransform and
	/// selectedCarStatus.
	/// </summary>
	public void InstantiateCar()
	{
		CarStatus prefab = System.Array.Find(carPrefabs, x => x.carID == selectedCarInfo.ID);
		selectedCarStatus = Instantiate(prefab, lastPointInteractionable.position, lastPointInteractionable.rotation);
		selectedCarTransform = selectedCarStatus.transform;
		currentPOIInfo = null;

		if (OnCarInstantiated != null)
		{
			OnCarInstantiated(selectedCarTransform);
		}
	}

	/// <summary>
	/// Where the car appears when the game scene loads again, and the point of interest entered.
	/// </summary>
	public void SetSpawnPoint(Vector3 position, POIInfo poiInfo, Quaternion rotation)
	{
		lastPointInteractionable = new PointInteractionable();
		lastPointInteractionable.position = position;
		lastPointInteractionable.rotation = rotation;
		currentPOIInfo = poiInfo;
	}
}
