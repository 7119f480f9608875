/*
 * Follows the same apply, cancel and preview flow as the body controller, but for windows. It uses
 * windowColor in CarColorsInfo and paints through SetWindowColor.
 */
using UnityEngine;

public class ControllerWorkshopWindow : ControllerWorkshop {
    public void ApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected)
    {
        carColorsInfo.windowColor = colorInfoSelected;
        UpdateColor(carStatus, colorInfoSelected);

    }
    /// <summary>
    /// Repaints the windows with the applied color, undoing any preview that was not applied.
    /// </summary>
    public void NotApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo)
    {
        UpdateColor(carStatus, carColorsInfo.windowColor);
    }

    public ColorInfo ColorDefault(CarInfo carInfo)
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.defaultColors.windowColor;
    }
    public ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo)
    {
        return carColorsInfo.windowColor;
    }

    public void UpdateApplyButton(CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected, UIWidget wdApplyButton)
    {
        // The button is only ever hidden here. A null saved windowColor would throw.
        if (carColorsInfo.windowColor.Equals(colorInfoSelected))
        {
            wdApplyButton.gameObject.SetActive(false);
        }
    }

    public void UpdateColor(CarStatus carStatus, ColorInfo colorInfoSelected)
    {
        carStatus.SetWindowColor(colorInfoSelected);
    }

    public WorkShopValues CurrentRangeColor()
    {
        // Windows use the workshop's WindScreenRange palette.
        return ManagerWorkshop.instance.WindScreenRange;
    }

}
