/*
 * Reports a pass to the WayPointSprintChallenge on this object or a parent whenever any collider
 * enters its trigger, with no filter on what entered.
 */
using UnityEngine;

public class WayPointSprintCollider : MonoBehaviour
{
    WayPointSprintChallenge wayPoint;

    // Use this for initialization
    void Start()
    {
        wayPoint = GetComponentInParent<WayPointSprintChallenge>();
    }

    void OnTriggerEnter(Collider col)
    {
        wayPoint.WayPointCompleted();
    }
}
