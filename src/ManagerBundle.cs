using System;
using UnityEngine;

/// <summary>
/// Puts store bundles (the starter pack first) on show and takes them off, as IAPChronometer's
/// offer timers say.
/// </summary>
public class ManagerBundle : Singleton<ManagerBundle>
{
    /// <summary>
    /// The bundle on show, or null.
    /// </summary>
    public VirtualBundle currentBundle;

    public _ManagerBundleData data = new _ManagerBundleData();

    private string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_ManagerBundle"; }
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }

    void Start()
    {
        Load();
    }

    /// <summary>
    /// Puts on show the first bundle not bought yet, if any.
    /// </summary>
    public void ActiveBundle()
    {
        currentBundle = Array.Find(Singleton<ManagerBilling>.instance.storeAssets.bundles, x => !x.wasGiven);
        data.bundleId = currentBundle != null ? currentBundle.id : string.Empty;
        data.isStarterPack = currentBundle != null && currentBundle.creditStore == CreditStore.PACK_STARTER;
        Save();
    }

    /// <summary>
    /// Takes the bundle off show.
    /// </summary>
    public void ReloadBunde()
    {
        currentBundle = null;
        data.bundleId = string.Empty;
        data.isStarterPack = false;
        Save();
    }

    void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(data));
    }

    void Load()
    {
        data = new _ManagerBundleData();
        JsonUtility.FromJsonOverwrite(Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, "{}"), data);
        currentBundle = Singleton<ManagerBilling>.instance.GetVirtualItemById(data.bundleId) as VirtualBundle;
    }
}
