/*
 * Serializable settings; the point constants are static and not serialized per instance.
 */
using UnityEngine;

[System.Serializable]
public class SearchChallengeConfiguration{
	public float timeLimit;
	public float minimunPoints;
	public const float pointsPerHit = 1f;
	public const float pointsLostPerTrap = 1f;
}
