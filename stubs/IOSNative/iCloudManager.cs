// Stand-in for iOS Native's iCloudManager: iCloud is not reached; key values are kept as files in persistentDataPath/icloud and answered at once; Available = false makes it fail.
using System;
using System.IO;
using UnityEngine;

public class iCloudManager
{
    static iCloudManager instance;

    public static event Action<ISN_Result> OnCloudInitAction;
    public static event Action<iCloudData> OnCloudDataReceivedAction;

    /// <summary>Test setting: false makes init fail and leaves data requests unanswered.</summary>
    public static bool Available { get; set; } = true;

    static iCloudManager()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        instance = null;
        OnCloudInitAction = null;
        OnCloudDataReceivedAction = null;
        Available = true;
    }

    public static iCloudManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new iCloudManager();
            }
            return instance;
        }
    }

    static string Folder
    {
        get { return Path.Combine(Application.persistentDataPath, "icloud"); }
    }

    public void init()
    {
        Debug.Log("[iCloud] init " + (Available ? "succeeded" : "failed"));
        OnCloudInitAction?.Invoke(new ISN_Result(Available));
    }

    public void setData(string key, byte[] data)
    {
        if (!Available)
        {
            Debug.Log("[iCloud] unavailable, " + key + " not saved");
            return;
        }
        Directory.CreateDirectory(Folder);
        File.WriteAllBytes(Path.Combine(Folder, key), data);
    }

    public void requestDataForKey(string key)
    {
        if (!Available)
        {
            Debug.Log("[iCloud] unavailable, no data for " + key);
            return;
        }
        string path = Path.Combine(Folder, key);
        OnCloudDataReceivedAction?.Invoke(new iCloudData(File.Exists(path) ? File.ReadAllBytes(path) : null));
    }
}
