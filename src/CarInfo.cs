using UnityEngine;

/// <summary>
/// One car's record: id, rating, prices, unlock state, upgrade progress, trunk and paint.
/// </summary>
public class CarInfo : MonoBehaviour
{
    public delegate void CarInfoUnlockedCallBack();
    public static event CarInfoUnlockedCallBack OnCarInfoUnlocked;

    public int ID;
    public int IR;
    public Price[] prices;

    public CarProgressController carProgress = new CarProgressController();
    public CarVisualsConfiguration carVisualsConfiguration = new CarVisualsConfiguration();
    public CarTrunkChronometer carTrunkChronometer;

    [HideInInspector]
    public CarStatus currentCarStatus;

    public bool IsUnlock()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void Unlock()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void Save()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public float GetUpgradePercentage()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }
}
