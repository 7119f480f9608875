using UnityEngine;

/// <summary>
/// The window shown after a photo is taken at a photo spot.
/// </summary>
public class GUIWdPhotoWindow : MonoBehaviour
{
    public void Refresh(PhotoInfo photoInfo)
    {
        throw new System.NotImplementedException("settings, audio and photo, issue 10");
    }
}
