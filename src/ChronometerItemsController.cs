using ChronometerItems;
using UnityEngine;

/// <summary>
/// A saved countdown that makes an item available (a free spin, a reward, a respawn...) when it
/// reaches zero. Its state is kept as JSON under its key through ManagerPlayerPrefs.
/// </summary>
public class ChronometerItemsController
{
    public _ChronometerItemsController data = new _ChronometerItemsController();

    /// <summary>
    /// Seconds counted down by each Reload.
    /// </summary>
    public double TIME_BETWEEN_ITEMS;

    /// <summary>
    /// When set, no time is counted while the game's time is frozen (Time.timeScale at zero).
    /// </summary>
    public bool checkTimeFrozen;

    private readonly string key;
    private readonly double firstTime;
    private bool saveStopped;

    /// <param name="firstTime">Seconds counted down the first time, before anything was saved.</param>
    public ChronometerItemsController(string key, double timeBetweenItems, double firstTime = 0)
    {
        this.key = key;
        TIME_BETWEEN_ITEMS = timeBetweenItems;
        this.firstTime = firstTime;
    }

    /// <summary>
    /// Reads the saved state. With nothing saved yet, the item is available at once when
    /// availableFirstTime is true; otherwise it counts down firstTime seconds.
    /// </summary>
    public void Load(bool availableFirstTime)
    {
        data = new _ChronometerItemsController();
        string json = Singleton<ManagerPlayerPrefs>.instance.GetString(key, string.Empty);
        if (json != string.Empty)
        {
            JsonUtility.FromJsonOverwrite(json, data);
        }
        else
        {
            data.isAvailable = availableFirstTime;
            data.timeLeft = availableFirstTime ? 0f : (float)firstTime;
        }
    }

    /// <summary>
    /// Counts down the seconds given and saves. True only on the call that makes the item
    /// available; an item already available stays so until Reload.
    /// </summary>
    public bool AddTime(double timeAmount)
    {
        bool becameAvailable = false;
        if (!data.isAvailable && !(checkTimeFrozen && Time.timeScale == 0f))
        {
            data.timeLeft -= (float)timeAmount;
            if (data.timeLeft <= 0f)
            {
                data.timeLeft = 0f;
                data.isAvailable = true;
                becameAvailable = true;
            }
        }
        Save();
        return becameAvailable;
    }

    /// <summary>
    /// Takes the item away and starts a new countdown of TIME_BETWEEN_ITEMS seconds.
    /// </summary>
    public void Reload()
    {
        data.isAvailable = false;
        data.timeLeft = (float)TIME_BETWEEN_ITEMS;
        Save();
    }

    /// <summary>
    /// While stopped nothing is saved, so the saved values can be replaced underneath.
    /// </summary>
    public void StopSave(bool mustStopToSave)
    {
        saveStopped = mustStopToSave;
    }

    private void Save()
    {
        if (saveStopped)
        {
            return;
        }
        Singleton<ManagerPlayerPrefs>.instance.SetString(key, JsonUtility.ToJson(data));
    }
}
