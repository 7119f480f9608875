using UnityEngine;

/// <summary>
/// Exploration progress of the player: gas stations visited and photos taken.
/// </summary>
public class ManagerPlayerProgress : Singleton<ManagerPlayerProgress>
{
	public GasStations gasStations;

	public Photos photos;

	public bool ReduceRewardForChallenge { get; set; }
}
