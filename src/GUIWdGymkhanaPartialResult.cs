using UnityEngine;

/// <summary>
/// One skill row of the gymkhana result panel.
/// </summary>
public class GUIWdGymkhanaPartialResult : MonoBehaviour
{
    public UILabel lbValue;

    public void SetSkillValue(float points)
    {
        lbValue.text = points.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }
}
