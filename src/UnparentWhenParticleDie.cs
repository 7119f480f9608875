using UnityEngine;

/// <summary>
/// Detaches from its parent once its particle system stops, so the object no longer follows the
/// parent.
/// </summary>
public class UnparentWhenParticleDie : MonoBehaviour {

	private ParticleSystem particles;

	// Use this for initialization
	void Start () {
		particles = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!particles.isPlaying){
			// Runs every frame while stopped; repeat assignment has no further effect.
			transform.parent = null;
		}
	}
}
