using UnityEngine;

/// <summary>
/// The workshop screen, where a car's paint is chosen and applied.
/// </summary>
public class GUIControllerWorkshop : MonoBehaviour
{
    public delegate void CarCustomizationApplyCallBack();
    public static event CarCustomizationApplyCallBack OnCarCustomizationApply;
}
