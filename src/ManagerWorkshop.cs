using UnityEngine;

/// <summary>
/// The workshop's colour palettes for body, rims and windows.
/// </summary>
public class ManagerWorkshop : Singleton<ManagerWorkshop>
{
    public WorkShopValues bodyRange = new WorkShopValues(CarPart.Body);
    public WorkShopValues WheelCoverRange = new WorkShopValues(CarPart.WheelCover);
    public WorkShopValues WindScreenRange = new WorkShopValues(CarPart.WindScreen);

    /// <summary>
    /// The colour of that name in the part's palette, or null.
    /// </summary>
    public ColorInfo GetColorInfo(CarPart carPart, string name)
    {
        WorkShopValues range = carPart == CarPart.Body ? bodyRange : carPart == CarPart.WheelCover ? WheelCoverRange : WindScreenRange;
        foreach (ColorToneInfo tone in range.tone)
        {
            foreach (ColorInfo colorInfo in tone.GetComponentsInChildren<ColorInfo>(true))
            {
                if (colorInfo.name == name)
                {
                    return colorInfo;
                }
            }
        }
        return null;
    }
}
