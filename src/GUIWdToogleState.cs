using UnityEngine;

/// <summary>
/// Shows a settings row as on or off.
/// </summary>
public class GUIWdToogleState : MonoBehaviour
{
    public void Activate(bool enabled)
    {
        throw new System.NotImplementedException("settings, audio and photo, issue 10");
    }
}
