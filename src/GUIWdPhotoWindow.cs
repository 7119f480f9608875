using UnityEngine;

/// <summary>
/// The window shown after a photo is taken at a photo spot: a new photo, or one already taken.
/// </summary>
public class GUIWdPhotoWindow : MonoBehaviour
{
    public GameObject wdNewPhoto;
    public GameObject wdAlreadyTaken;

    public void Refresh(PhotoInfo photoInfo)
    {
        NGUITools.SetActive(wdNewPhoto, !photoInfo.completed);
        NGUITools.SetActive(wdAlreadyTaken, photoInfo.completed);
    }
}
