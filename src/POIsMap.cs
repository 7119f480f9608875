/*
 * Asset holding every POI list, one list per POI kind.
 */
using System.Collections.Generic;
using UnityEngine;

public class POIsMap : ScriptableObject
{
	public List<POIGasStationInfo> poisGasStationInfo = new List<POIGasStationInfo>();

	public List<POIChallengeInfo> poisChallengeInfo = new List<POIChallengeInfo>();

	/// <summary>
	/// Minimap.OnEnable uses the first entry as the current POI in the main menu.
	/// </summary>
	public List<POIGarageInfo> poisGarageInfo = new List<POIGarageInfo>();

	public List<POIWorkshopInfo> poisWorkshopInfo = new List<POIWorkshopInfo>();
}
