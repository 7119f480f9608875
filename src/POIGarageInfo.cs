/*
 * Garage POI data with its identifier prefix.
 */
using System;

[Serializable]
public class POIGarageInfo : POIInfo
{
	public const string ID_PREFIX = "GARAGE_";
}
