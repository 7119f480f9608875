using UnityEngine;

/// <summary>
/// Gas station zone: the car driving in repairs it and counts the station as visited.
/// </summary>
public class GasStationTrigger : MonoBehaviour
{
	public delegate void GasStationCollectedCallBack(string id);

	public static event GasStationCollectedCallBack OnGasStationCollected;
}
