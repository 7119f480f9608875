using System;

/// <summary>
/// Body, rims and window colours of a car.
/// </summary>
[Serializable]
public class CarColorsInfo
{
    public ColorInfo bodyColor;
    public ColorInfo rimColor;
    public ColorInfo windowColor;
}
