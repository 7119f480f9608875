using System;
using UnityEngine;

/// <summary>
/// Colour given to one particle effect of a BreakablePropExplode.
/// </summary>
[Serializable]
public class ParticleVisualsSetting
{
	public ParticleSystem particleSystem;

	public Color particleColor;
}
