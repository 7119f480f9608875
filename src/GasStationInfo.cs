using System;

/// <summary>
/// Exploration state of one gas station.
/// </summary>
[Serializable]
public class GasStationInfo
{
	public bool visited;
}
