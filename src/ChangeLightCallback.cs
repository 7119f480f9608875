/// <summary>
/// Raised by DayNightManager when the lights must turn on (night) or off (day).
/// </summary>
public delegate void ChangeLightCallback(bool turnOn);
