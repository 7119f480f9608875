using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every car of the game.
/// </summary>
public class ManagerCarInfo : Singleton<ManagerCarInfo>
{
    public List<CarInfo> cars = new List<CarInfo>();

    /// <summary>
    /// The unlocked cars when unlocked is true, the locked ones otherwise.
    /// </summary>
    public CarInfo[] GetCars(bool unlocked)
    {
        return cars.FindAll(x => x.IsUnlock() == unlocked).ToArray();
    }

    public CarInfo GetCarInfoById(int id, bool force = false)
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void AdvertCarTrunkReadyToClaim()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void AdvertCarTrunkAvailable()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }
}
