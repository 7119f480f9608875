using UnityEngine;

/// <summary>
/// Score a breakable prop gives once when broken: positive for a target, negative for a trap.
/// </summary>
public class ScoreBreakableProp : MonoBehaviour
{
	public float score = 10f;

	/// <summary>
	/// Set when the car breaks the prop; while set, breaking it again scores nothing.
	/// </summary>
	public bool broken { get; set; }

	public void ResetBreakablePropScore()
	{
		broken = false;
	}
}
