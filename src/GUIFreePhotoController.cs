using UnityEngine;

/// <summary>
/// Free photo mode in the game scene.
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

    public bool inPhotoMode { get; private set; }

    public void EndPhotoMode()
    {
        throw new System.NotImplementedException("settings, audio and photo, issue 10");
    }
}
