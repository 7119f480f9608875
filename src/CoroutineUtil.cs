using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
    /// <summary>
    /// Waits the given seconds of unscaled time, so it also ends while Time.timeScale is 0. Use it
    /// with `yield return` or StartCoroutine.
    /// </summary>
    public static IEnumerator WaitForUnscaledSeconds(float seconds)
    {
        float end = Time.unscaledTime + seconds;
        while (Time.unscaledTime < end)
        {
            yield return null;
        }
    }
}
