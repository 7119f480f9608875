/*
 * Holds and persists the state of one blueprint spawn point as JSON, under a key that ends with
 * its id. Select assigns the spawner's currency and activates it, and Reset clears it; both save
 * at once. Load falls back to defaults for missing, empty or unparsable data.
 */
using System;
using UnityEngine;

[Serializable]
public class BluePrintInfo
{
    public int id;
    public CurrencyType currencyType;
    public bool collected;
    public bool isActive;

    public BluePrintInfo()
    {
    }

    public BluePrintInfo(int id)
    {
        this.id = id;
        Load();
    }

    string KEY_PLAYER_PREFS => Application.bundleIdentifier + "_BluePrintInfo__" + id;
    public void Load()
    {
        var text = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty);

        // An empty string and "{}" both mean no saved state, so defaults are used.
        if (text != string.Empty && text != "{}")
        {
            try
            {
                // Parsing into a scratch instance and copying three fields keeps the stored id
                // from replacing this object's id.
                var bluePrintInfo = new BluePrintInfo();
                JsonUtility.FromJsonOverwrite(text, bluePrintInfo);
                currencyType = bluePrintInfo.currencyType;
                collected = bluePrintInfo.collected;
                isActive = bluePrintInfo.isActive;
            }
            catch (ArgumentException e)
            {
                Logger.LogWarning($"BluePrintInfo", $"Elemento mal parseado en Load: {e.Message}");
                LoadDefault();
            }
        }
        else
        {
            LoadDefault();
        }
    }

    /// <summary>
    /// Unlike Reset, this does not save the defaults, so the stored value stays as it was.
    /// </summary>
    void LoadDefault()
    {
        collected = false;
        isActive = false;
        currencyType = CurrencyType.NOT_FOUND;
    }

    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(this));
    }

    public void GiveReward()
    {
        Singleton<ManagerBilling>.instance.Give(currencyType, 1);
    }

    public void Select()
    {
        collected = false;
        isActive = true;
        currencyType = Singleton<EconomyManager>.instance.blueprintDAO.GetBluePrintBySpawner(id);
        Save();
    }

    public void Reset()
    {
        collected = false;
        isActive = false;
        currencyType = CurrencyType.NOT_FOUND;
        Save();
    }

    public bool Equals(BulleyeInfo info)
    {
        return id == info.id;
    }
}
