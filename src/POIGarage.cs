/*
 * Attaches garage POI data to a scene object.
 */
using UnityEngine;

public class POIGarage : MonoBehaviour
{
	public POIGarageInfo poiInfo;
}
