using UnityEngine;

/// <summary>
/// One car's record: id, rating, prices, unlock state, upgrade progress, trunk and paint. Its saved
/// state is kept through ManagerPlayerPrefs under keys that hold the car's ID.
/// </summary>
public class CarInfo : MonoBehaviour
{
    public delegate void CarInfoUnlockedCallBack();
    public static event CarInfoUnlockedCallBack OnCarInfoUnlocked;

    public int ID;
    public int IR;
    public Price[] prices;

    /// <summary>
    /// Whether the car is unlocked before anything was saved for it.
    /// </summary>
    public bool unlockedByDefault;

    public CarProgressController carProgress = new CarProgressController();
    public CarVisualsConfiguration carVisualsConfiguration = new CarVisualsConfiguration();
    public CarTrunkChronometer carTrunkChronometer;

    [HideInInspector]
    public CarStatus currentCarStatus;

    private bool unlocked;

    private string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_CarInfo_" + ID; }
    }

    /// <summary>
    /// Reads the saved state: unlocked, level, paint, and then the trunk, which depends on the level.
    /// </summary>
    public void Load()
    {
        unlocked = Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_PLAYER_PREFS + "_UNLOCK", unlockedByDefault);
        carProgress.Load(this, Singleton<ManagerPlayerPrefs>.instance.GetInt(KEY_PLAYER_PREFS + "_LEVEL", carProgress.levels[0].level));
        carVisualsConfiguration.Load(KEY_PLAYER_PREFS);
        carTrunkChronometer.Load(this);
    }

    public bool IsUnlock()
    {
        return unlocked;
    }

    /// <summary>
    /// Unlocks and saves the car, then raises OnCarInfoUnlocked.
    /// </summary>
    public void Unlock()
    {
        unlocked = true;
        Save();
        if (OnCarInfoUnlocked != null)
        {
            OnCarInfoUnlocked();
        }
    }

    /// <summary>
    /// Saves the unlock state and the level; the paint is saved by carVisualsConfiguration.
    /// </summary>
    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_PLAYER_PREFS + "_UNLOCK", unlocked);
        Singleton<ManagerPlayerPrefs>.instance.SetInt(KEY_PLAYER_PREFS + "_LEVEL", carProgress.level);
    }

    /// <summary>
    /// The level over the high level, from 0 to 100.
    /// </summary>
    public float GetUpgradePercentage()
    {
        return 100f * carProgress.level / carProgress.GetHighLevel();
    }
}
