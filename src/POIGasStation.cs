/*
 * Fills gas-station POI data from the object's number and transform.
 */
using UnityEngine;

public class POIGasStation : MonoBehaviour
{
	public POIGasStationInfo poiInfo;

	private void Reset()
	{
		this.poiInfo.id = "POI_GASSTATION_" + this.poiInfo.number;
		this.poiInfo.position = base.transform.position;
		// Only the first direct child tagged SpawnPoint sets the spawn position and rotation.
		foreach (Transform child in base.transform)
		{
			if (child.tag == "SpawnPoint")
			{
				this.poiInfo.spawnPoint = child.position;
				this.poiInfo.rotation = child.rotation;
				break;
			}
		}
	}
}
