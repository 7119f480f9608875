using System;
using System.Collections.Generic;

/// <summary>
/// What ManagerPlayerPrefs keeps about the saved progress itself: this install's id and device,
/// the signed-in account it belongs to ("" when none), the last snapshot written, the seconds
/// played and every key saved.
/// </summary>
[Serializable]
public class ManagerPlayerPrefsData
{
    public string id = string.Empty;
    public string idGooglePlay = string.Empty;
    public string deviceName = string.Empty;
    public string lastIdSaved = string.Empty;
    /// <summary>Save time in DateTime.ToBinary form.</summary>
    public long lastTimeSaved;
    /// <summary>Seconds played.</summary>
    public double playerGlobalPlayTime;
    public List<string> keys = new List<string>();

    /// <summary>
    /// Forgets the account, the saved keys, the last snapshot and the time played; the install's
    /// id and device name stay.
    /// </summary>
    public void Reset()
    {
        idGooglePlay = string.Empty;
        lastIdSaved = string.Empty;
        lastTimeSaved = 0;
        playerGlobalPlayTime = 0;
        keys.Clear();
    }
}
