/*
 * Car-store POI data with its identifier prefix.
 */
using System;

[Serializable]
public class POICarStoreInfo : POIInfo
{
	public const string ID_PREFIX = "CARSTORE_";
}
