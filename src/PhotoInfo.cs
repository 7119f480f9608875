using System;

/// <summary>
/// One photo spot: whether it was photographed, visited today, and if it is the daily photo.
/// </summary>
[Serializable]
public class PhotoInfo
{
    public delegate void PhotoTakenCallBack(PhotoInfo photoInfo);
    public delegate void PhotoCompletedCallBack(PhotoInfo photoInfo);

    public static PhotoTakenCallBack OnPhotoTaken;
    public static PhotoCompletedCallBack OnPhotoCompleted;

    public string id;
    public bool completed;
    public bool visitToday;
    public bool isDailyMission;

    public void Load()
    {
        throw new NotImplementedException("settings, audio and photo, issue 10");
    }

    public void Save()
    {
        throw new NotImplementedException("settings, audio and photo, issue 10");
    }

    public void CleanVisitToday()
    {
        throw new NotImplementedException("settings, audio and photo, issue 10");
    }
}
