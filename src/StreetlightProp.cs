/*
 * Marks a streetlight and holds the point that StreetlightController parents its light to.
 */
using UnityEngine;

public class StreetlightProp : MonoBehaviour
{
    public Transform lightTransform;
}
