/*
 * Moves and rotates this object toward a target transform over animationTime seconds, shapes the
 * progress with an animation curve, and reports whether the motion is running.
 */
using UnityEngine;
using System.Collections;

public class AIMTweenTransform : MonoBehaviour {

	public float animationTime;
	public AnimationCurve curve;
	public Transform to{ get; set; }
	public bool isRuning { get; set; }

	public void RunAnimation(Transform to){
		this.to = to;

		// Stopping earlier coroutines lets a new call replace one in progress, and the new tween
		// starts from the current pose.
		StopAllCoroutines();

		StartCoroutine(RunAnimationIE());
	}

	IEnumerator RunAnimationIE(){

		isRuning = true;

		float time = 0;
		float progress = 0;

		Vector3 pos = transform.position;
		Quaternion rot = transform.rotation;

		while(time <= animationTime){

			time += Time.deltaTime;
			progress = time / animationTime;

			transform.position = Vector3.Lerp(pos,to.position,curve.Evaluate(progress));
			transform.rotation = Quaternion.Lerp(rot, to.rotation,curve.Evaluate(progress));

			yield return null;
		}

		isRuning = false;
	}



}
