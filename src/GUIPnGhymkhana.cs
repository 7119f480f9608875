using UnityEngine;

/// <summary>
/// Gymkhana score panel; TimeUP stops whatever it is still animating.
/// </summary>
public class GUIPnGhymkhana : MonoBehaviour
{
    public void TimeUP()
    {
        StopAllCoroutines();
    }
}
