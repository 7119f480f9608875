/*
 * Attaches car-store POI data to a scene object.
 */
using UnityEngine;

public class POICarStore : MonoBehaviour
{
	public POICarStoreInfo poiInfo;
}
