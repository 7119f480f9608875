using UnityEngine;

/// <summary>
/// Events of the traffic system that the game scene listens to.
/// </summary>
public static class TrafficComunicationEvents
{
	public delegate void TrafficContainerCreatedCallBack(GameObject trafficCarParent);

	public static event TrafficContainerCreatedCallBack OnTrafficContainerCreated;
}
