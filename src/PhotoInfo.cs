using System;
using UnityEngine;

/// <summary>
/// One photo spot: whether it was photographed, visited today, and if it is the daily photo. Kept
/// as JSON in the saved values with the day it was saved; a new day clears the visit and the
/// daily mark.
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

    [SerializeField]
    private string day;

    private string KEY
    {
        get { return Application.bundleIdentifier + "_PhotoInfo_" + id; }
    }

    private static string today
    {
        get { return DateTime.Now.ToString("yyyy-MM-dd"); }
    }

    public void Load()
    {
        string json = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY);
        if (json.Length > 0)
        {
            JsonUtility.FromJsonOverwrite(json, this);
        }
        if (day != today)
        {
            isDailyMission = false;
            CleanVisitToday();
        }
    }

    public void Save()
    {
        day = today;
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY, JsonUtility.ToJson(this));
    }

    public void CleanVisitToday()
    {
        visitToday = false;
        Save();
    }
}
