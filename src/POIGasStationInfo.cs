/*
 * Gas-station POI data with a number and identifier prefix.
 */
using System;

[Serializable]
public class POIGasStationInfo : POIInfo
{
	public int number;

	public const string ID_PREFIX = "GASSTATION_";
}
