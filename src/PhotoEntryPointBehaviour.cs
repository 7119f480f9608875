using UnityEngine;

/// <summary>
/// A photo spot in the world.
/// </summary>
public class PhotoEntryPointBehaviour : MonoBehaviour
{
    public PhotoInfo photoInfo;

    public void OnTakePhoto()
    {
        throw new System.NotImplementedException("settings, audio and photo, issue 10");
    }
}
