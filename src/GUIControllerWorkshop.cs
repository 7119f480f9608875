using System;
using UnityEngine;

/// <summary>
/// The workshop screen: a colour tapped for the part chosen (body, rims or windows) is previewed on
/// the car, and Apply keeps it and saves the car's paint. A preview not applied is undone when the
/// part changes or the screen closes.
/// </summary>
public class GUIControllerWorkshop : MonoBehaviour
{
    public delegate void CarCustomizationApplyCallBack();
    public static event CarCustomizationApplyCallBack OnCarCustomizationApply;

    public CarStatus carStatus;
    public UIWidget wdApplyButton;
    public GUILabelSelectedColorMultiple lbParts;

    /// <summary>
    /// The colours applied, which a preview leaves as they are.
    /// </summary>
    private CarColorsInfo carColorsInfo;
    private ColorInfo colorInfoSelected;

    private Action<CarStatus, CarColorsInfo, ColorInfo> applyChanges;
    private Action<CarStatus, CarColorsInfo> notApplyChanges;
    private Action<CarStatus, ColorInfo> updateColor;
    private Action<CarColorsInfo, ColorInfo, UIWidget> updateApplyButton;

    void Start()
    {
        carColorsInfo = new CarColorsInfo();
        carColorsInfo.bodyColor = carStatus.GetBodyColor();
        carColorsInfo.rimColor = carStatus.GetRimsColor();
        carColorsInfo.windowColor = carStatus.GetWindowColor();
        ShowBody();
    }

    void OnDisable()
    {
        UndoPreview();
    }

    public void ShowBody()
    {
        ControllerWorkshopBody controller = new ControllerWorkshopBody();
        ShowPart(CarPart.Body, controller.ApplyChanges, controller.NotApplyChanges, controller.UpdateColor, controller.UpdateApplyButton);
    }

    public void ShowRims()
    {
        ControllerWorkshopRims controller = new ControllerWorkshopRims();
        ShowPart(CarPart.WheelCover, controller.ApplyChanges, controller.NotApplyChanges, controller.UpdateColor, controller.UpdateApplyButton);
    }

    public void ShowWindows()
    {
        ControllerWorkshopWindow controller = new ControllerWorkshopWindow();
        ShowPart(CarPart.WindScreen, controller.ApplyChanges, controller.NotApplyChanges, controller.UpdateColor, controller.UpdateApplyButton);
    }

    private void ShowPart(CarPart carPart, Action<CarStatus, CarColorsInfo, ColorInfo> applyChanges, Action<CarStatus, CarColorsInfo> notApplyChanges,
        Action<CarStatus, ColorInfo> updateColor, Action<CarColorsInfo, ColorInfo, UIWidget> updateApplyButton)
    {
        UndoPreview();
        this.applyChanges = applyChanges;
        this.notApplyChanges = notApplyChanges;
        this.updateColor = updateColor;
        this.updateApplyButton = updateApplyButton;
        lbParts.UpdateLabelColor((int)carPart);
        NGUITools.SetActive(wdApplyButton.gameObject, false);
    }

    /// <summary>
    /// A colour tapped: it is previewed on the car, and Apply shows unless the part wears it already.
    /// </summary>
    public void SelectColor(ColorInfo colorInfo)
    {
        colorInfoSelected = colorInfo;
        updateColor(carStatus, colorInfo);
        NGUITools.SetActive(wdApplyButton.gameObject, true);
        updateApplyButton(carColorsInfo, colorInfo, wdApplyButton);
    }

    public void Apply()
    {
        applyChanges(carStatus, carColorsInfo, colorInfoSelected);
        carStatus.SaveVisualsColor();
        NGUITools.SetActive(wdApplyButton.gameObject, false);
        if (OnCarCustomizationApply != null)
        {
            OnCarCustomizationApply();
        }
    }

    private void UndoPreview()
    {
        if (notApplyChanges != null)
        {
            notApplyChanges(carStatus, carColorsInfo);
        }
    }
}
