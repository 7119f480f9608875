/*
 * Sets local scale each frame from initScale toward finalScale by the curve value at Time.time /
 * velocity. A velocity of 2 makes each unit of the curve's time axis last 2 seconds.
 */
using UnityEngine;

public class TweenObjectScale : MonoBehaviour {

    public Vector3 initScale;
    public Vector3 finalScale;
    public AnimationCurve interpolation;

    public float velocity = 1;

    public void Update()
    {
        transform.localScale = initScale + interpolation.Evaluate(Time.time/velocity) * (finalScale - initScale);
    }
}
