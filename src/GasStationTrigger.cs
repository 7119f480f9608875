using UnityEngine;

/// <summary>
/// Gas station zone: the player's car driving in is repaired and the station counts as visited.
/// The station's id is its POIGasStation's.
/// </summary>
public class GasStationTrigger : MonoBehaviour
{
	public delegate void GasStationCollectedCallBack(string id);

	public static event GasStationCollectedCallBack OnGasStationCollected;

	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponentInParent<CarStatus>() == Singleton<ManagerCarLoader>.instance.selectedCarStatus && OnGasStationCollected != null)
		{
			OnGasStationCollected(GetComponent<POIGasStation>().poiInfo.id);
		}
	}
}
