using UnityEngine;

/// <summary>
/// The workshop's colour palettes for body, rims and windows.
/// </summary>
public class ManagerWorkshop : Singleton<ManagerWorkshop>
{
    public WorkShopValues bodyRange = new WorkShopValues(CarPart.Body);
    public WorkShopValues WheelCoverRange = new WorkShopValues(CarPart.WheelCover);
    public WorkShopValues WindScreenRange = new WorkShopValues(CarPart.WindScreen);
}
