using UnityEngine;

/// <summary>
/// The material that paints a colour on a car.
/// </summary>
[System.Serializable]
public class ColorInfoMaterial
{
    public Material materialHigh;
}
