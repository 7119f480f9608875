using System;
using System.Globalization;

/// <summary>
/// Time, speed and distance texts. Speeds and distances follow the player's Units setting
/// (ManagerPlayerSettigns.units): KMH shows km/h, km and m; MPH shows mph, mi and ft. Numbers are
/// written without group separators and with "." as decimal mark.
/// </summary>
public static class Converter
{
    private const float MS_TO_KMH = 3.6f;
    private const float MS_TO_MPH = 2.2369363f;
    private const float METERS_PER_MILE = 1609.344f;
    private const float FEET_PER_METER = 3.2808399f;

    /// <summary>
    /// "HH:MM:SS", hours not wrapped at 24 ("26:00:05"). With showDays, a time of a day or more
    /// reads "1d 02:00:05". Fractions of a second are dropped and a negative time reads as zero.
    /// </summary>
    public static string SecondsToHhMmSs(double seconds, bool showDays)
    {
        long total = WholeSeconds(seconds);
        long hours = total / 3600;
        string clock = TwoDigits(total / 60 % 60) + ":" + TwoDigits(total % 60);
        if (showDays && hours >= 24)
        {
            return (hours / 24).ToString(CultureInfo.InvariantCulture) + "d " + TwoDigits(hours % 24) + ":" + clock;
        }
        return TwoDigits(hours) + ":" + clock;
    }

    /// <summary>
    /// "HH:MM" the same way as SecondsToHhMmSs, without the seconds.
    /// </summary>
    public static string SecondsToHhMm(double seconds, bool showDays)
    {
        long total = WholeSeconds(seconds);
        long hours = total / 3600;
        string minutes = TwoDigits(total / 60 % 60);
        if (showDays && hours >= 24)
        {
            return (hours / 24).ToString(CultureInfo.InvariantCulture) + "d " + TwoDigits(hours % 24) + ":" + minutes;
        }
        return TwoDigits(hours) + ":" + minutes;
    }

    /// <summary>
    /// Race chronometer text "MM:SS.hh" (minutes not wrapped at 60); "MM:SS" without hundredths.
    /// A negative time reads as zero.
    /// </summary>
    public static string SecondsToRaceTime(double seconds, bool showHundredths)
    {
        long hundredths = (long)Math.Floor(Math.Max(0.0, seconds) * 100.0);
        long total = hundredths / 100;
        string text = TwoDigits(total / 60) + ":" + TwoDigits(total % 60);
        if (showHundredths)
        {
            text += "." + TwoDigits(hundredths % 100);
        }
        return text;
    }

    /// <summary>
    /// A speed in metres per second as a whole number in the chosen units, e.g. "120" or, with
    /// withUnits, "120 km/h". The form without units parses back with float.Parse in any culture.
    /// </summary>
    public static string MSToCurrentUnits(float? metersPerSecond, bool withUnits)
    {
        bool metric = IsMetric();
        float speed = metersPerSecond.GetValueOrDefault() * (metric ? MS_TO_KMH : MS_TO_MPH);
        string text = ((long)Math.Round(speed)).ToString(CultureInfo.InvariantCulture);
        if (withUnits)
        {
            text += metric ? " km/h" : " mph";
        }
        return text;
    }

    /// <summary>
    /// A distance in metres in the chosen units: in large units (km or mi) with at most one
    /// decimal ("1.2"), otherwise as whole m or ft. withUnits adds the unit ("1.2 km").
    /// </summary>
    public static string MetersToCurrentUnits(float meters, bool largeUnits, bool withUnits)
    {
        bool metric = IsMetric();
        string text;
        string unit;
        if (largeUnits)
        {
            float distance = metric ? meters / 1000f : meters / METERS_PER_MILE;
            text = Math.Round(distance, 1).ToString("0.#", CultureInfo.InvariantCulture);
            unit = metric ? " km" : " mi";
        }
        else
        {
            float distance = metric ? meters : meters * FEET_PER_METER;
            text = ((long)Math.Round(distance)).ToString(CultureInfo.InvariantCulture);
            unit = metric ? " m" : " ft";
        }
        return withUnits ? text + unit : text;
    }

    private static bool IsMetric()
    {
        return Singleton<ManagerPlayerSettigns>.instance.units != Units.MPH;
    }

    private static long WholeSeconds(double seconds)
    {
        return (long)Math.Floor(Math.Max(0.0, seconds));
    }

    private static string TwoDigits(long value)
    {
        return value.ToString("00", CultureInfo.InvariantCulture);
    }
}
