using UnityEngine;

/// <summary>
/// Bits that fly off the car when it crashes, in the car's body colour.
/// </summary>
public class RubbishParticles : MonoBehaviour
{
	public ParticleSystem[] particles;

	public void ChangeColor(Color color)
	{
		foreach (ParticleSystem particle in particles)
		{
			ParticleSystem.MainModule main = particle.main;
			main.startColor = color;
		}
	}
}
