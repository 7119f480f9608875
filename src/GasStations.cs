using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every gas station of the world with its exploration state: a station the car drives into
/// counts as visited from then on.
/// </summary>
public class GasStations : MonoBehaviour
{
	public List<GasStationInfo> gasStationInfos;

	void OnEnable()
	{
		GasStationTrigger.OnGasStationCollected += Visit;
		AutoLoad.OnAutoLoadSignal += Load;
		Load();
	}

	void OnDisable()
	{
		GasStationTrigger.OnGasStationCollected -= Visit;
		AutoLoad.OnAutoLoadSignal -= Load;
	}

	private void Load()
	{
		foreach (GasStationInfo info in gasStationInfos)
		{
			info.Load();
		}
	}

	private void Visit(string id)
	{
		GasStationInfo info = gasStationInfos.Find(x => x.id == id);
		if (info != null && !info.visited)
		{
			info.visited = true;
			info.Save();
		}
	}
}
