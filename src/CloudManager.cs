/*
 * Fronts a platform save backend (a SaveCloud component) and relays its results to static event
 * subscribers. Awake creates the backend through Init only if a stored flag is already set, and
 * until then LoadGame and WriteData return without acting. WriteData and GameCloudSaved form a
 * one-slot queue. A write requested while isSaving is true only sets mustSave. When the backend
 * later reports that saving has ended, GameCloudSaved asks the cloud controller to save again.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CloudManager : Singleton<CloudManager>
{
    #region Events
    /// <summary>
    /// Static delegates shared by every instance; the event accessors below add to and remove from
    /// them.
    /// </summary>
    private static CloudReadData onCloudReadData;
    private static OnGameCloudSavedCallback onGameCloudSaved;
    private static OnGameCloudMustSavedCallback onGameCloudMustSaved;
    public delegate void OnGameCloudSavedCallback(bool saving);
    public delegate void OnGameCloudMustSavedCallback(bool mustSave);
    #endregion
    private static string TAG = "CloudManager";
    private SaveCloud cloudService;
    public bool isSaving;
    public bool mustSave;

    #region "Events Methods"
    public static event CloudReadData OnCloudReadData
    {
        add { onCloudReadData += value; }
        remove { onCloudReadData -= value; }
    }
    public static event OnGameCloudSavedCallback OnGameCloudSaved
    {
        add { onGameCloudSaved += value; }
        remove { onGameCloudSaved -= value; }
    }
    public static event OnGameCloudMustSavedCallback OnGameCloudMustSaved
    {
        add { onGameCloudMustSaved += value; }
        remove { onGameCloudMustSaved -= value; }
    }
    #endregion

    void Awake()
    {
        if (ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
            Init();
    }

    public void Init()
    {
        cloudService = gameObject.AddComponent<GooglePlayCloud>();
    }

    void OnEnable()
    {
        isSaving = false;
        mustSave = false;
    }

    public void LoadGame()
    {
        Logger.Log(TAG, "Downloading game data..");
        if (cloudService == null)
            return;
        cloudService.LoadData();
    }

    public void WriteData(string datas, TimeSpan totalPlaytime)
    {
        if (cloudService == null)
            return;
        // The data of a write made during a save is not kept, only the flag, and the later save is
        // started afresh by GameCloudSaved.
        if (isSaving)
        {
            mustSave = true;
            if (onGameCloudMustSaved != null)
                onGameCloudMustSaved(true);
            Logger.Log(TAG, "Must waiting to finish WriteData game...");
        }
        else
        {
            Logger.Log(TAG, "WriteData new data game...");
            // Set before the backend call; the backends shown also report true through
            // GameCloudSaved when their write begins.
            isSaving = true;
            if (onGameCloudMustSaved != null)
                onGameCloudMustSaved(false);
            cloudService.WriteData(System.Text.Encoding.UTF8.GetBytes(datas), totalPlaytime);
        }
    }

    public void CloudReadData(string data)
    {
        Logger.Log(TAG, "CloudReadData: " + data);
        if (onCloudReadData != null)
        {
            onCloudReadData(data);
        }
    }

    public void GameCloudSaved(bool saving)
    {
        if (onGameCloudSaved != null)
        {
            onGameCloudSaved(saving);
        }
        // Subscribers are notified before isSaving changes.
        isSaving = saving;
        // Example: write A starts and write B arrives, setting mustSave; when A reports false,
        // mustSave is cleared and a fresh save is requested.
        if(!saving && mustSave)
        {
            mustSave = false;
            ManagerPlayerPrefs.instance.cloudController.SaveCloud();
            Logger.Log(TAG, "WriteData new data game because we have waiting to saved");
        }
    }
}
