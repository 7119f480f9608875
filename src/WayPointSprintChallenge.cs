/*
 * A sprint checkpoint that shows or hides its visuals and announces through a static event when it
 * is passed. SprintChallenge decides whether the pass counts.
 */
using UnityEngine;

[RequireComponent (typeof(WayPointSprintInfo))]
[DisallowMultipleComponent]
public class WayPointSprintChallenge : MonoBehaviour
{
    public WayPointSprintInfo info;
    public delegate void WayPointSprintChallengeEnter(WayPointSprintChallenge wayPoint);
    public static event WayPointSprintChallengeEnter OnWayPointPass;
    public GameObject visuals;

    // Use this for initialization
    void Start()
    {
        // RequireComponent guarantees a WayPointSprintInfo on this object, so this lookup finds
        // one.
        info = GetComponent<WayPointSprintInfo>();
    }	

    public void WayPointCompleted()
    {
        if (OnWayPointPass != null)
        {
            OnWayPointPass(this);
        }
    }

    public void ActivateWayPoint()
    {
        if (visuals != null)
        {
            visuals.gameObject.SetActive(true);
        }
    }


    public void HideWayPoint()
    {
        if (visuals != null)
        {
            visuals.gameObject.SetActive(false);
        }
    }
}
