using System;

/// <summary>
/// Snapshot of the saved progress sent to and read from the cloud (as JSON): who saved it and
/// when, a few values shown when choosing between copies, and every saved key.
/// </summary>
[Serializable]
public class PlayerPrefStore
{
    public string id = string.Empty;
    public string idGooglePlay = string.Empty;
    public string deviceName = string.Empty;
    public int hardCurrency;
    /// <summary>Save time in DateTime.ToBinary form.</summary>
    public long lastTimeSaved;
    /// <summary>Seconds played.</summary>
    public double playerGlobalPlayTime;
    public PlayerPrefStoreItem[] objects = new PlayerPrefStoreItem[0];
}
