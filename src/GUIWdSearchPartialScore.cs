using UnityEngine;

/// <summary>
/// The floating points shown for one search hit or trap; it goes after a second.
/// </summary>
public class GUIWdSearchPartialScore : MonoBehaviour
{
    public UILabel lbPoints;

    public void Init(float points)
    {
        lbPoints.text = (points > 0 ? "+" : string.Empty) + points.ToString("N0", Singleton<GUIUtils>.instance.ci);
        Destroy(gameObject, 1f);
    }
}
