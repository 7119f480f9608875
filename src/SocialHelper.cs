using System;

/// <summary>
/// Turns scores into the whole numbers leaderboards take.
/// </summary>
public static class SocialHelper
{
    /// <summary>
    /// A number with the given decimals kept: 12.34 with 1 decimal gives 123.
    /// </summary>
    public static long convertToNumericFormat(float value, int decimals)
    {
        return (long)Math.Round(value * Math.Pow(10, decimals));
    }

    /// <summary>
    /// A time in seconds as milliseconds: 61.5 gives 61500.
    /// </summary>
    public static long convertToTimeFormat(float seconds)
    {
        return (long)Math.Round(seconds * 1000.0);
    }
}
