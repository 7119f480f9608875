using UnityEngine;

/// <summary>
/// The floating points shown for one search hit or trap.
/// </summary>
public class GUIWdSearchPartialScore : MonoBehaviour
{
    public void Init(float points)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
