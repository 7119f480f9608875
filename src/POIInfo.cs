/*
 * Shared POI data: world position, spawn pose and identifier.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class POIInfo
{
	public Vector3 position;

	public Vector3 spawnPoint;

	public Quaternion rotation;

	public string id;

	public const string COMMON_PREFIX = "POI_";
}
