/*
 * Tracks, for one car, a countdown and a coin count that together make a trunk which fills while
 * the car drives and is claimed for a reward. Load(carInfo) must run first: it picks the car,
 * reads the trunk definition from carDAO for the car's current level, and restores timeLeft and
 * amount from JSON in player prefs. AddTime counts down and fires OnCarTrunkAvailable at zero,
 * PickItem fills the trunk up to trunk.size and fires OnCarTrunkFull, and Claim empties it,
 * restarts the timer and pays out. A level-up event refreshes the trunk definition.
 */
using UnityEngine;

public class CarTrunkChronometer : MonoBehaviour, ITimeable
{
    public delegate void CarTrunkAvailableCallBack(CarInfo carInfo);
    public delegate void CarTrunkFullCallBack();
    public delegate void OnCarTrunkClaimCallBack();

    /// <summary>
    /// Static, so subscribers hear these events from every car's chronometer; only the available
    /// event passes the car.
    /// </summary>
    public static CarTrunkAvailableCallBack OnCarTrunkAvailable = null;
    public static CarTrunkFullCallBack OnCarTrunkFull = null;
    public static OnCarTrunkClaimCallBack OnCarTrunkClaim = null;

    CarInfo carInfo;
    public CarTrunk trunk;

    [SerializeField] _CarTrunkChronometer data;

    private string KEY_PLAYER_PREFS
    {
        get
        {
            // One entry per app and car ID; it needs carInfo, so Save and Load only work after
            // Load(carInfo).
            return Application.bundleIdentifier + "_CarTrunkChronometer_" + carInfo.ID;
        }
    }

    public float timeLeft
    {
        get
        {
            return data.timeLeft;
        }
    }

    public int amount
    {
        get
        {
            return data.amount;
        }
    }

    public void Load(CarInfo carInfo)
    {
        if (carInfo == null)
        {
            // A null car falls back to the first entry in the car list.
            this.carInfo = ManagerCarInfo.instance.cars[0];
        }
        else
        {
            this.carInfo = carInfo;
        }



        Load();
    }

    void OnEnable()
    {
        CarProgressController.OnCarProgressLevelUp += OnCarProgressIncrease;
    }

    void OnDisable()
    {
        CarProgressController.OnCarProgressLevelUp -= OnCarProgressIncrease;
    }

    void Start()
    {
        // Registers with ManagerTime's timeable list.
        ManagerTime.instance.AddToTimeableList(this);
    }

    public void Save()
    {
        ManagerPlayerPrefs.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(data));
    }

    void Load()
    {
        trunk = EconomyManager.instance.carDAO.GetTrunkByCar(carInfo);

        // Fresh defaults come first, so a missing or unreadable save leaves zero time and zero
        // coins.
        data = new _CarTrunkChronometer();

        string dataStr = ManagerPlayerPrefs.instance.GetString(KEY_PLAYER_PREFS, string.Empty);

        if (dataStr != string.Empty)
        {
            try
            {
                _CarTrunkChronometer saved = new _CarTrunkChronometer();
                // Parsing into a temporary object means the live data changes only if parsing
                // succeeds. Text that is not JSON throws ArgumentException, which loads defaults.
                JsonUtility.FromJsonOverwrite(dataStr, saved);

                data.timeLeft = saved.timeLeft;
                data.amount = saved.amount;

            }
            catch (System.ArgumentException e)
            {
                Logger.LogWarning("CarTrunkController", "Elemento mal parseado en Load: " + e.Message);
                LoadDefault();
            }
        }
        else
        {
            LoadDefault();
        }
    }

    void LoadDefault()
    {
        data.timeLeft = 0;
        data.amount = 0;
    }

    public void AddTime(double timeAmount)
    {
        // Locked cars neither count down nor save.
        if (!carInfo.IsUnlock()) return;

        // The event fires on the call that takes timeLeft from above 0 to 0 or below, e.g. 5 minus
        // 7 gives -2. The next call finds it not positive and clamps it to 0 without firing again.
        if (timeLeft > 0)
        {
            data.timeLeft -= (float)timeAmount;
            if (timeLeft <= 0 && OnCarTrunkAvailable != null)
            {
                OnCarTrunkAvailable(carInfo);
            }
        }
        else
        {
            data.timeLeft = 0;
        }
        Save();
    }

    public void PickItem(int amountPicked)
    {
        // Capped at trunk.size: with a size of 100 and 95 held, picking 10 stores 100.
        if (amount + amountPicked > trunk.size)
        {
            data.amount = trunk.size;
        }
        else
        {
            data.amount += amountPicked;
        }

        // Once the trunk is full, the full event and the ready-to-claim notice fire on this pick
        // and on every further pick.
        if (!CanPick())
        {
            if (OnCarTrunkFull != null)
            {
                OnCarTrunkFull();
            }
            ManagerCarInfo.instance.AdvertCarTrunkReadyToClaim();
        }
    }

    public bool CanPick()
    {
        return amount < trunk.size;
    }

    public void Claim(Price price)
    {
        data.amount = 0;
        // Claiming restarts the countdown from the trunk's full time.
        data.timeLeft = trunk.time;
        Save();
        ManagerBilling.instance.Give(price);
        ManagerCarInfo.instance.AdvertCarTrunkReadyToClaim();
    }

    public bool IsFull()
    {
        // Is the opposite of CanPick as long as amount stays at or below trunk.size, which
        // PickItem ensures.
        return amount == trunk.size;
    }

    public CarTrunk GetNextLevelTrunk()
    {
        // At the highest level the current trunk also serves as the next one.
        if (carInfo.carProgress.isHighLevel())
        {
            return trunk;
        }
        else
        {
            return EconomyManager.instance.carDAO.GetTrunkByCar(carInfo, carInfo.carProgress.level + 1);
        }
    }

    public CarTrunk GetHighLevelTrunk()
    {
        return EconomyManager.instance.carDAO.GetTrunkByCar(carInfo, carInfo.carProgress.GetHighLevel());
    }

    public float GetLevelFill()
    {
        return FillFromPercentage(GetTrunkPercentage(carInfo.carProgress.level));
    }

    public float GetNextLevelFill()
    {
        if (carInfo.carProgress.isHighLevel())
        {
            return GetHighLevelFill();
        }
        return FillFromPercentage(GetTrunkPercentage(carInfo.carProgress.level + 1));
    }

    public float GetHighLevelFill()
    {
        return FillFromPercentage(GetTrunkPercentage(carInfo.carProgress.GetHighLevel()));
    }

    private float GetTrunkPercentage(int level)
    {
        // Gives the percentage of the highest level that a level represents: with a highest level
        // of 5, level 3 gives 20 × 3 = 60.
        float scaler = 100f / carInfo.carProgress.GetHighLevel();
        return scaler * level;
    }

    private int FillFromPercentage(float percentage)
    {
        // Maps a percentage back onto the range 0 to the highest level and rounds it: 60 with a
        // highest level of 5 gives 3, so the fill values equal the level number.
        return Mathf.RoundToInt(Mathf.Lerp(0, carInfo.carProgress.GetHighLevel(), percentage / 100f));
    }

    private void OnCarProgressIncrease(CarInfo carInfo)
    {
        // The event is shared by all cars, so only a level-up of this chronometer's car refreshes
        // its trunk.
        if (this.carInfo.ID == carInfo.ID)
        {
            trunk = EconomyManager.instance.carDAO.GetTrunkByCar(this.carInfo);
        }
    }
}

/// <summary>
/// Saved form: only timeLeft and amount are written to JSON.
/// </summary>
[System.Serializable]
public class _CarTrunkChronometer
{
    public float timeLeft;
    public int amount;
}
