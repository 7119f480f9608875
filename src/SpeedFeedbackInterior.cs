using UnityEngine;

/// <summary>
/// Speed effect of the interior camera.
/// </summary>
public class SpeedFeedbackInterior : MonoBehaviour
{
}
