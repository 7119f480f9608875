using System;
using UnityEngine;

/// <summary>
/// Exploration state of one gas station, kept in the saved values under its id.
/// </summary>
[Serializable]
public class GasStationInfo
{
	public string id;

	public bool visited;

	private string KEY
	{
		get { return Application.bundleIdentifier + "_GasStationInfo_" + id; }
	}

	public void Load()
	{
		visited = Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY, false);
	}

	public void Save()
	{
		Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY, visited);
	}
}
