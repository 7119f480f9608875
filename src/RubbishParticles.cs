using UnityEngine;

/// <summary>
/// Bits that fly off the car when it crashes, in the car's body colour.
/// </summary>
public class RubbishParticles : MonoBehaviour
{
	public void ChangeColor(Color color)
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
