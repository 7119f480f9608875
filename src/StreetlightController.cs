/*
 * Moves a single light object onto the nearest streetlight whose trigger this object is inside.
 * Trigger enter and exit keep a list of StreetlightProp components on colliders tagged
 * "Streetlight". A coroutine checks the list every checkTime seconds. It parents the light to the
 * nearest prop's lightTransform, or hides the light when the list is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StreetlightController : MonoBehaviour
{
    private List<StreetlightProp> nearbyStreetlights;
    private StreetlightProp nearestStreetlight;

    [SerializeField]
    private float checkTime;

    [SerializeField]
    private Transform light;

    void Start()
    {
        nearbyStreetlights = new List<StreetlightProp>();
        StartCoroutine(CheckNearbyStreetlights());
    }

    IEnumerator CheckNearbyStreetlights()
    {
        if (nearbyStreetlights.Count > 0)
        {
            nearestStreetlight = GetNearestStreetlight();

            TurnOnLight(true);
        }
        else
        {
            TurnOnLight(false);
        }

        yield return new WaitForSeconds(checkTime);

        // Each pass starts a fresh coroutine and then ends, so only one check loop runs at a time.
        StartCoroutine(CheckNearbyStreetlights());
    }

    void TurnOnLight(bool turnOn)
    {
        light.gameObject.SetActive(turnOn);
        if (turnOn)
        {
            // The light is parented to the lamp's light point, and its local position and rotation
            // are zeroed so it sits exactly there. It keeps this parent when it is switched off.
            light.transform.parent = nearestStreetlight.lightTransform;
            light.transform.localPosition = Vector3.zero;
            light.transform.localRotation = Quaternion.identity;
        }
    }

    StreetlightProp GetNearestStreetlight()
    {
        // Squared distances keep the same order as real distances without a square root: distances
        // 3 and 4 compare as 9 and 16.
        float nearestDistance = float.MaxValue;
        StreetlightProp nearestStreetlight = null;

        foreach (StreetlightProp prop in nearbyStreetlights)
        {
            Vector3 vecDistance = prop.transform.position - transform.position;
            float sqrDistance = vecDistance.sqrMagnitude;

            if(sqrDistance < nearestDistance)
            {
                nearestDistance = sqrDistance;
                nearestStreetlight = prop;
            }
        }

        return nearestStreetlight;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Streetlight"))
        {
            // A prop whose colliders enter more than once is added more than once. Remove takes
            // out one occurrence per exit.
            nearbyStreetlights.Add(other.GetComponent<StreetlightProp>());
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Streetlight"))
        {
            nearbyStreetlights.Remove(other.GetComponent<StreetlightProp>());
        }
    }
}
