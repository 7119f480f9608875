/*
 * Handles the body part for the workshop. It previews a color on the car through CarStatus and
 * saves it into CarColorsInfo when applied. It puts the saved color back when cancelled, and gives
 * the default body color and the workshop's body palette range.
 */
using UnityEngine;

/// <summary>
/// Controlador que gestiona el tintado de las partes del vehiculo.
/// </summary>
public class ControllerWorkshopBody : ControllerWorkshop {
    public void ApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected)
    {
        // The selection is saved before the preview, so a later NotApplyChanges keeps the new
        // color and not the old one.
        carColorsInfo.bodyColor = colorInfoSelected;
        UpdateColor(carStatus, colorInfoSelected);

    }
    public void NotApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo)
    {
        UpdateColor(carStatus, carColorsInfo.bodyColor);
    }

    public ColorInfo ColorDefault(CarInfo carInfo)
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.defaultColors.bodyColor;
    }
    public ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo)
    {
        return carColorsInfo.bodyColor;
    }

    public void UpdateApplyButton(CarColorsInfo carColorsInfo, ColorInfo colorInfoSelected, UIWidget wdApplyButton)
    {
        // A matching color hides the button. A different color leaves the button as it is. The
        // saved bodyColor must not be null or Equals throws.
        if (carColorsInfo.bodyColor.Equals(colorInfoSelected))
        {
            wdApplyButton.gameObject.SetActive(false);
        }
    }

    public void UpdateColor(CarStatus carStatus, ColorInfo colorInfoSelected)
    {
        carStatus.SetBodyColor(colorInfoSelected);

    }
    public  WorkShopValues CurrentRangeColor()
    {
        return ManagerWorkshop.instance.bodyRange;
    }
}
