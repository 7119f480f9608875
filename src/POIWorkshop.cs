/*
 * Attaches workshop POI data to a scene object.
 */
using UnityEngine;

public class POIWorkshop : MonoBehaviour
{
	public POIWorkshopInfo poiInfo;
}
