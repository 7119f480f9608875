using UnityEngine;

/// <summary>
/// Shows a settings row as on or off.
/// </summary>
public class GUIWdToogleState : MonoBehaviour
{
    public GameObject wdOn;
    public GameObject wdOff;

    public void Activate(bool enabled)
    {
        NGUITools.SetActive(wdOn, enabled);
        NGUITools.SetActive(wdOff, !enabled);
    }
}
