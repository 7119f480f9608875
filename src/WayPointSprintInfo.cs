/*
 * Per-waypoint data: an order number used to name checkpoint entries, and whether passing it ends
 * the sprint.
 */
using UnityEngine;

public class WayPointSprintInfo : MonoBehaviour
{
    public int wayPointOrder;
    public bool finalWaypoint;
}
