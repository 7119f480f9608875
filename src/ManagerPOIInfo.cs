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
	/// The map point of the given challenge: the one of the same type and id, or null.
	/// </summary>
	public POIChallengeInfo GetBlipChallenge(ChallengeInfo challengeInfo)
	{
		return poisMap.poisChallengeInfo.Find(x => x.challengeType == challengeInfo.challengeType && x.challengeID == challengeInfo.challengeID);
	}
}
