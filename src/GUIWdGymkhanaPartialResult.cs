using UnityEngine;

/// <summary>
/// One skill row of the gymkhana result panel.
/// </summary>
public class GUIWdGymkhanaPartialResult : MonoBehaviour
{
    public void SetSkillValue(float points)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
