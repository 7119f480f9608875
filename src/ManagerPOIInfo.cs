using UnityEngine;

/// <summary>
/// Points of interest of the world: where the car returns from the garage or a workshop, and the
/// map of every point.
/// </summary>
public class ManagerPOIInfo : Singleton<ManagerPOIInfo>
{
	public POIGarageInfo poisGarage;

	public POIWorkshopInfo poisWorkshop;

	public POIsMap poisMap;

	/// <summary>
	/// The map point of the given challenge.
	/// </summary>
	public POIChallengeInfo GetBlipChallenge(ChallengeInfo challengeInfo)
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
