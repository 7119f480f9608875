/*
 * Follows the same apply, cancel and preview flow as the body controller, but for rims. It reads
 * and writes rimColor in CarColorsInfo and paints through SetRimsColor.
 */
using UnityEngine;

public class ControllerWorkshopRims : ControllerWorkshop {

    public void ApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected)
    {
        carColorsInfo.rimColor = colorInfoSelected;
        UpdateColor(carStatus, colorInfoSelected);

    }
    /// <summary>
    /// Cancelling paints the car again with the last applied rim color, which drops any preview.
    /// </summary>
    public void NotApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo)
    {
        UpdateColor(carStatus, carColorsInfo.rimColor);
    }

    public ColorInfo ColorDefault(CarInfo carInfo)
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.defaultColors.rimColor;
    }
    public ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo)
    {
        return carColorsInfo.rimColor;
    }

    public void UpdateApplyButton(CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected, UIWidget wdApplyButton)
    {
        // Only hides the button. The saved rimColor must not be null.
        if (carColorsInfo.rimColor.Equals(colorInfoSelected))
        {
            wdApplyButton.gameObject.SetActive(false);
        }
    }

    public void UpdateColor(CarStatus carStatus, ColorInfo colorInfoSelected)
    {
        carStatus.SetRimsColor(colorInfoSelected);
    }

    public WorkShopValues CurrentRangeColor()
    {
        // Rims take their palette from the workshop's WheelCoverRange.
        return ManagerWorkshop.instance.WheelCoverRange;
    }


}
