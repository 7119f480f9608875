using UnityEngine;

/// <summary>
/// Free photo mode in the game scene: sits on the free-view panel that the HUD's photo button
/// opens, and is in photo mode while that panel is shown.
/// </summary>
public class GUIFreePhotoController : MonoBehaviour
{
    private static GUIFreePhotoController _instance;

    /// <summary>
    /// Found in the scene on first use and cached; null when the scene has none.
    /// </summary>
    public static GUIFreePhotoController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GUIFreePhotoController>();
            }
            return _instance;
        }
    }

    public GUIWdHUD hud;

    public bool inPhotoMode { get; private set; }

    void OnEnable()
    {
        inPhotoMode = true;
    }

    void OnDisable()
    {
        inPhotoMode = false;
    }

    /// <summary>
    /// Leaves photo mode as the HUD's back action does.
    /// </summary>
    public void EndPhotoMode()
    {
        hud.HidePhotoPanel();
    }
}
