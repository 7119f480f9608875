using UnityEngine;

/// <summary>
/// Puts paint materials on a car's body, rims and windows.
/// </summary>
public class CarColorApplyConfiguration : MonoBehaviour
{
    public void ChangeBodyTone(ColorInfoMaterial material)
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void ChangeRimsTone(ColorInfoMaterial material)
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void ChangeWindowsTone(ColorInfoMaterial material)
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void ChangeBodyLightValue(float value)
    {
        throw new System.NotImplementedException("cars, issue 5");
    }
}
