using UnityEngine;

/// <summary>
/// Particle burst played when a prop or pickup breaks.
/// </summary>
public class BreakablePropExplode : MonoBehaviour
{
	public ParticleVisualsSetting[] particles;

	/// <summary>
	/// Plays every effect in the colour its setting holds now.
	/// </summary>
	public void PlayExplosionEffect()
	{
		foreach (ParticleVisualsSetting setting in particles)
		{
			ParticleSystem.MainModule main = setting.particleSystem.main;
			main.startColor = setting.particleColor;
			setting.particleSystem.Play();
		}
	}
}
