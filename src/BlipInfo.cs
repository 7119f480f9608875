using UnityEngine;

/// <summary>
/// Map blip of a point of interest.
/// </summary>
public class BlipInfo : MonoBehaviour
{
}
