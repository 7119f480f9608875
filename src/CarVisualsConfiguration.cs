using System;

/// <summary>
/// A car's paint: the colours it wears and its defaults.
/// </summary>
[Serializable]
public class CarVisualsConfiguration
{
    public CarColorConfiguration colorConfiguration = new CarColorConfiguration();

    public void SetBodyColor(ColorInfo colorInfo)
    {
        colorConfiguration.colorInfo.bodyColor = colorInfo;
    }

    public void SetRimsColor(ColorInfo colorInfo)
    {
        colorConfiguration.colorInfo.rimColor = colorInfo;
    }

    public void SetWindowColor(ColorInfo colorInfo)
    {
        colorConfiguration.colorInfo.windowColor = colorInfo;
    }

    public void Save()
    {
        throw new NotImplementedException("cars, issue 5");
    }
}
