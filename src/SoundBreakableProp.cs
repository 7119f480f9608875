using UnityEngine;

/// <summary>
/// Sound a breakable prop plays once when broken.
/// </summary>
public class SoundBreakableProp : MonoBehaviour
{
	public void Reset()
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
