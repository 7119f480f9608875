/*
 * Moves the object between its starting position and one unit up in world space, following the
 * curve over time. Time is divided by 4, so one unit of the curve's time axis spans 4 seconds, and
 * a curve value of 1 means one unit up.
 */
using UnityEngine;

public class TweenObjectPosition : MonoBehaviour {

    Vector3 startPos;
    Vector3 finalPos;

    public AnimationCurve interpolation;

    public void Start()
    {
        startPos = transform.position;
        finalPos = startPos + Vector3.up;
    }

    public void Update()
    {
        transform.position = startPos + interpolation.Evaluate(Time.time/4) * (finalPos - startPos);
    }
}
