using UnityEngine;

/// <summary>
/// Speed effect of the exterior camera.
/// </summary>
public class SpeedFeedback : MonoBehaviour
{
}
