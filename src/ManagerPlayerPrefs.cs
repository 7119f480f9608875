using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's saved values. Every value is kept in PlayerPrefs as text under the key the caller
/// builds, and every key saved is recorded in prefsData.keys so that a cloud snapshot can hold
/// them all and write them back.
/// </summary>
public class ManagerPlayerPrefs : Singleton<ManagerPlayerPrefs>
{
    public const string COPPA_ALREADY_SHOWED = "COPPA_ALREADY_SHOWED";

    public delegate void StopSaveCallBack(bool mustStopToSave);

    /// <summary>
    /// Raised with true before the saved values are replaced (from the cloud or another
    /// account) and with false once that is over; the timers stop saving in between.
    /// </summary>
    public static event StopSaveCallBack OnStopSave;

    public CloudPrefsController cloudController;

    [Header("Cloud popups")]
    public GameObject wdCloudConflict;
    public GameObject wdOverriteData;
    public GameObject wdLoginCanceled;
    public GameObject wdCloudConflictBetweenAccounts;

    public bool isInChallengeMode;

    private ManagerPlayerPrefsData data;

    private bool saveStopped;

    private static string KEY_PREFS_DATA
    {
        get { return Application.bundleIdentifier + "_ManagerPlayerPrefsData"; }
    }

    /// <summary>
    /// Read from PlayerPrefs on first use.
    /// </summary>
    public ManagerPlayerPrefsData prefsData
    {
        get
        {
            if (data == null)
            {
                data = new ManagerPlayerPrefsData();
                string json = PlayerPrefs.GetString(KEY_PREFS_DATA, string.Empty);
                if (json != string.Empty)
                {
                    JsonUtility.FromJsonOverwrite(json, data);
                }
            }
            return data;
        }
    }

    /// <summary>
    /// True when the saved progress belongs to a signed-in account.
    /// </summary>
    public bool isLocalUserLoged
    {
        get { return prefsData.idGooglePlay.Length > 0; }
    }

    /// <summary>
    /// Gives this install its id the first time, and records the device's name.
    /// </summary>
    void Awake()
    {
        if (prefsData.id.Length == 0)
        {
            prefsData.id = Guid.NewGuid().ToString("N");
        }
        prefsData.deviceName = SystemInfo.deviceName;
        WritePrefsData();
    }

    void Start()
    {
        cloudController.Init(wdCloudConflict, wdOverriteData, wdLoginCanceled, wdCloudConflictBetweenAccounts);
        Logger.Log("ManagerPlayerPrefs", "Saved progress of " + prefsData.id + ": " + prefsData.keys.Count + " keys, " + (long)prefsData.playerGlobalPlayTime + " s played");
    }

    /// <summary>
    /// Counts the time played.
    /// </summary>
    void Update()
    {
        prefsData.playerGlobalPlayTime += Time.unscaledDeltaTime;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Save();
        }
    }

    #region Get / Set

    public string GetString(string key)
    {
        return GetString(key, string.Empty);
    }

    public string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public void SetString(string key, string value)
    {
        Write(key, value);
    }

    public bool GetBool(string key)
    {
        return GetBool(key, false);
    }

    /// <summary>
    /// Kept as "1" or "0".
    /// </summary>
    public bool GetBool(string key, bool defaultValue)
    {
        string text = PlayerPrefs.GetString(key, string.Empty);
        return text == string.Empty ? defaultValue : text == "1";
    }

    public void SetBool(string key, bool value)
    {
        Write(key, value ? "1" : "0");
    }

    public int GetInt(string key, int defaultValue)
    {
        int value;
        return int.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public void SetInt(string key, int value)
    {
        Write(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public float GetFloat(string key, float defaultValue)
    {
        float value;
        return float.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public void SetFloat(string key, float value)
    {
        Write(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    #endregion

    #region Cloud snapshot

    /// <summary>
    /// The text kept under a saved key, as it goes into a cloud snapshot.
    /// </summary>
    public string GetKeyToSavePreferences(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }

    /// <summary>
    /// Writes back a key taken from a cloud snapshot.
    /// </summary>
    public void SaveKeyToSavePreferences(string key, string value)
    {
        Write(key, value);
    }

    public void ClearCloudPrefs()
    {
        cloudController.ClearCloudPrefs();
    }

    /// <summary>
    /// The first read of the cloud is over: what prefsData now holds (the account signed in) is
    /// saved, and the local progress goes to the cloud when nothing there is left to decide on.
    /// </summary>
    public void LaunchEventCloudInitialized()
    {
        Logger.Log("ManagerPlayerPrefs", "Cloud initialized");
        Save();
        cloudController.SaveCloud();
    }

    #endregion

    #region Save

    /// <summary>
    /// Writes prefsData and flushes PlayerPrefs; does nothing while saving is stopped.
    /// </summary>
    public void Save()
    {
        if (saveStopped)
        {
            return;
        }
        WritePrefsData();
    }

    /// <summary>
    /// Writes prefsData and flushes PlayerPrefs even while saving is stopped, as the saved values
    /// are being replaced.
    /// </summary>
    public void SaveOnReset()
    {
        WritePrefsData();
    }

    public void LaunchEventStopSave(bool mustStopToSave)
    {
        saveStopped = mustStopToSave;
        if (OnStopSave != null)
        {
            OnStopSave(mustStopToSave);
        }
    }

    #endregion

    /// <summary>
    /// A value already kept as it is is not written again.
    /// </summary>
    private void Write(string key, string value)
    {
        if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetString(key) != value)
        {
            PlayerPrefs.SetString(key, value);
        }
        if (!prefsData.keys.Contains(key))
        {
            prefsData.keys.Add(key);
            PlayerPrefs.SetString(KEY_PREFS_DATA, JsonUtility.ToJson(prefsData));
        }
    }

    private void WritePrefsData()
    {
        PlayerPrefs.SetString(KEY_PREFS_DATA, JsonUtility.ToJson(prefsData));
        PlayerPrefs.Save();
    }
}
