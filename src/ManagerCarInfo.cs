using UnityEngine;
using System.Collections.Generic;
using EconomyModel;

/// <summary>
/// Every car of the game, made on Awake from the economy data, each on an object of its own under
/// this one with its trunk chronometer.
/// </summary>
public class ManagerCarInfo : Singleton<ManagerCarInfo>
{
    public List<CarInfo> cars = new List<CarInfo>();

    void Awake()
    {
        foreach (CarDAO.Definition definition in Singleton<EconomyManager>.instance.carDAO.cars)
        {
            GameObject car = new GameObject(definition.name);
            car.transform.SetParent(transform);
            CarInfo carInfo = car.AddComponent<CarInfo>();
            carInfo.ID = definition.id;
            carInfo.IR = definition.IR;
            carInfo.prices = definition.prices;
            carInfo.unlockedByDefault = definition.unlocked;
            carInfo.carProgress.levels = definition.levels;
            CarColorsInfo defaults = carInfo.carVisualsConfiguration.colorConfiguration.defaultColors;
            defaults.bodyColor = Singleton<ManagerWorkshop>.instance.GetColorInfo(CarPart.Body, definition.bodyColor);
            defaults.rimColor = Singleton<ManagerWorkshop>.instance.GetColorInfo(CarPart.WheelCover, definition.rimColor);
            defaults.windowColor = Singleton<ManagerWorkshop>.instance.GetColorInfo(CarPart.WindScreen, definition.windowColor);
            carInfo.carTrunkChronometer = car.AddComponent<CarTrunkChronometer>();
            carInfo.Load();
            cars.Add(carInfo);
        }
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }

    void Load()
    {
        foreach (CarInfo carInfo in cars)
        {
            carInfo.Load();
        }
    }

    /// <summary>
    /// The unlocked cars when unlocked is true, the locked ones otherwise.
    /// </summary>
    public CarInfo[] GetCars(bool unlocked)
    {
        return cars.FindAll(x => x.IsUnlock() == unlocked).ToArray();
    }

    /// <summary>
    /// The car with that ID, or null; with logIfMissing, a missing car is also logged as an error.
    /// </summary>
    public CarInfo GetCarInfoById(int id, bool logIfMissing = false)
    {
        CarInfo carInfo = cars.Find(x => x.ID == id);
        if (carInfo == null && logIfMissing)
        {
            Logger.LogError("ManagerCarInfo", "No car with ID " + id);
        }
        return carInfo;
    }

    /// <summary>
    /// Shows the trunk reminder notification while an unlocked car's trunk is full.
    /// </summary>
    public void AdvertCarTrunkReadyToClaim()
    {
        Singleton<LocalNotificationsManager>.instance.notificacionCarTruckNotClaimed.mustShow = cars.Exists(x => x.IsUnlock() && x.carTrunkChronometer.IsFull());
    }

    /// <summary>
    /// Times the trunk-available notification for the unlocked car whose trunk cooldown ends first.
    /// </summary>
    public void AdvertCarTrunkAvailable()
    {
        float timeLeft = 0f;
        foreach (CarInfo carInfo in cars)
        {
            if (carInfo.IsUnlock() && carInfo.carTrunkChronometer.timeLeft > 0f && (timeLeft == 0f || carInfo.carTrunkChronometer.timeLeft < timeLeft))
            {
                timeLeft = carInfo.carTrunkChronometer.timeLeft;
            }
        }
        Singleton<LocalNotificationsManager>.instance.notificacionCarTruckAvailable.timeLeft = timeLeft;
    }
}
