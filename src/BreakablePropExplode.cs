using UnityEngine;

/// <summary>
/// Particle burst played when a prop or pickup breaks.
/// </summary>
public class BreakablePropExplode : MonoBehaviour
{
	public ParticleVisualsSetting[] particles;

	public void PlayExplosionEffect()
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
