using System;
using UnityEngine;

/// <summary>
/// Place and heading where the player's car appears when the game scene loads.
/// </summary>
[Serializable]
public class PointInteractionable
{
	public Vector3 position;

	public Quaternion rotation = Quaternion.identity;

	public PointInteractionable()
	{
	}

	public PointInteractionable(Transform point)
	{
		position = point.position;
		rotation = point.rotation;
	}
}
