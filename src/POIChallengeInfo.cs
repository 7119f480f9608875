/*
 * Challenge POI data: cluster, challenge type and identifiers.
 */
using System;

[Serializable]
public class POIChallengeInfo : POIInfo
{
	public int cluster;

	public int ir;

	public ChallengeType challengeType;

	public int challengeID;
}
