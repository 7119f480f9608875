/*
 * Makes a floor give way a set time after something enters its trigger. The trigger is switched
 * off at once so the countdown starts only once. When it ends, the solid collider is disabled and
 * the break effect plays; a reset or disable cancels a pending countdown.
 */
using UnityEngine;

public class BreakableFloorLogic : MonoBehaviour {

	public BreakablePropExplode breakableEffect;
	public Collider FloorCollider;
	public Collider triggerCollider;

	public float timeBeforeCrumble = 2.0f;

	void OnEnable () {
	}

	void OnDisable () {
		StopAllCoroutines ();
	}

	void OnTriggerEnter (Collider other) {
		triggerCollider.enabled = false;
		StartCoroutine ("WaitBeforeCrumble", timeBeforeCrumble);
	}

	System.Collections.IEnumerator WaitBeforeCrumble (float timeToWait) {
		yield return new WaitForSeconds (timeToWait);
		CrumbleEffect ();
	}

	void CrumbleEffect () {
		FloorCollider.enabled = false;
		breakableEffect.PlayExplosionEffect ();
	}

	public void ResetBreakableFloorEffect () {
		StopAllCoroutines ();
		FloorCollider.enabled = true;
		triggerCollider.enabled = true;
	}
}
