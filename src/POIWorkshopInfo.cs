/*
 * Workshop POI data with its identifier prefix.
 */
using System;

[Serializable]
public class POIWorkshopInfo : POIInfo
{
	public const string ID_PREFIX = "WORKSHOP_";
}
