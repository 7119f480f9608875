using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every gas station of the world with its exploration state.
/// </summary>
public class GasStations : MonoBehaviour
{
	public List<GasStationInfo> gasStationInfos;
}
