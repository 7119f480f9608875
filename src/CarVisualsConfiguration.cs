using System;

/// <summary>
/// A car's paint: the colours it wears and its defaults. The colours are saved by the names of
/// their ColorInfo in the workshop's palettes.
/// </summary>
[Serializable]
public class CarVisualsConfiguration
{
    public CarColorConfiguration colorConfiguration = new CarColorConfiguration();

    [NonSerialized]
    private string key;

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

    /// <summary>
    /// Reads the colours saved under key, or the defaults for those never saved.
    /// </summary>
    public void Load(string key)
    {
        this.key = key;
        CarColorsInfo defaults = colorConfiguration.defaultColors;
        SetBodyColor(Load(CarPart.Body, defaults.bodyColor));
        SetRimsColor(Load(CarPart.WheelCover, defaults.rimColor));
        SetWindowColor(Load(CarPart.WindScreen, defaults.windowColor));
    }

    private ColorInfo Load(CarPart carPart, ColorInfo defaultColor)
    {
        string name = Singleton<ManagerPlayerPrefs>.instance.GetString(key + "_" + carPart, string.Empty);
        return name == string.Empty ? defaultColor : Singleton<ManagerWorkshop>.instance.GetColorInfo(carPart, name);
    }

    public void Save()
    {
        CarColorsInfo colors = colorConfiguration.colorInfo;
        Singleton<ManagerPlayerPrefs>.instance.SetString(key + "_" + CarPart.Body, colors.bodyColor.name);
        Singleton<ManagerPlayerPrefs>.instance.SetString(key + "_" + CarPart.WheelCover, colors.rimColor.name);
        Singleton<ManagerPlayerPrefs>.instance.SetString(key + "_" + CarPart.WindScreen, colors.windowColor.name);
    }
}
