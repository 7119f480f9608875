using UnityEngine;

/// <summary>
/// A photo spot in the world. Entering it shows its entry info, whose button opens the photo panel
/// for this spot. A photo counts once a day for the missions and completes the spot once.
/// </summary>
public class PhotoEntryPointBehaviour : MonoBehaviour
{
    public PhotoInfo photoInfo;
    public GUIWdPhotoEntryInfo entryInfo;

    /// <summary>
    /// Chooses the daily photo when no photo is today's, then reads this spot's saved state.
    /// </summary>
    void OnEnable()
    {
        Photos photos = Singleton<ManagerPlayerProgress>.instance.photos;
        if (!photos.photoInfos.Exists(p => p.isDailyMission))
        {
            PhotoInfo dailyPhoto = photos.ChooseDailyPhoto();
            dailyPhoto.isDailyMission = true;
            dailyPhoto.Save();
        }
        photoInfo.Load();
    }

    void OnTriggerEnter(Collider other)
    {
        Scene2GameLogic.instance.SetLastEntryPhotoPointUsed(this);
        NGUITools.SetActive(entryInfo.gameObject, true);
        entryInfo.UpdateInfo(photoInfo);
    }

    void OnTriggerExit(Collider other)
    {
        NGUITools.SetActive(entryInfo.gameObject, false);
    }

    public void OnTakePhoto()
    {
        if (!photoInfo.visitToday)
        {
            photoInfo.visitToday = true;
            photoInfo.Save();
            if (PhotoInfo.OnPhotoTaken != null)
            {
                PhotoInfo.OnPhotoTaken(photoInfo);
            }
        }
        if (!photoInfo.completed)
        {
            photoInfo.completed = true;
            photoInfo.Save();
            if (PhotoInfo.OnPhotoCompleted != null)
            {
                PhotoInfo.OnPhotoCompleted(photoInfo);
            }
        }
    }
}
