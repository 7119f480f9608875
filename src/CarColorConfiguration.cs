using System;

/// <summary>
/// The colours a car wears and the ones it comes with.
/// </summary>
[Serializable]
public class CarColorConfiguration
{
    public CarColorsInfo colorInfo = new CarColorsInfo();
    public CarColorsInfo defaultColors = new CarColorsInfo();
}
