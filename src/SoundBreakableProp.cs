using UnityEngine;

/// <summary>
/// Sound a breakable prop plays once when broken, through the player car's breakable audio source.
/// </summary>
public class SoundBreakableProp : MonoBehaviour
{
	public AudioClip clip;

	public float volume = 1f;

	public float minPitch = 0.9f;

	public float maxPitch = 1.1f;

	private bool played;

	void OnTriggerEnter(Collider other)
	{
		if (!played && other.gameObject.layer == BreakableProp.CRASHABLE_DETECTOR_LAYER)
		{
			played = true;
			Singleton<ManagerCarLoader>.instance.selectedCarStatus.PlayBreakableOjbectSound(clip, volume, Random.Range(minPitch, maxPitch));
		}
	}

	public void Reset()
	{
		played = false;
	}
}
