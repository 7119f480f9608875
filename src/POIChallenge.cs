/*
 * Fills challenge POI data from the object's name and position.
 */
using System;
using UnityEngine;

public class POIChallenge : MonoBehaviour
{
	public POIChallengeInfo poiInfo;

	private void Reset()
	{
		string[] nameParts = base.gameObject.name.Split(new char[]
		{
			'_'
		});
		// Uses the last underscore-separated name part as the cluster; for example, "Challenge_3"
		// gives 3. int.Parse throws if it is not numeric.
		this.poiInfo.cluster = int.Parse(nameParts[nameParts.Length - 1]);
		this.poiInfo.position = base.transform.position;
		this.poiInfo.spawnPoint = base.transform.position;
	}
}
