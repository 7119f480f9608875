using UnityEngine;

/// <summary>
/// Score a breakable prop gives once when broken.
/// </summary>
public class ScoreBreakableProp : MonoBehaviour
{
	public void ResetBreakablePropScore()
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
