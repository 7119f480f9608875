using UnityEngine;

/// <summary>
/// The game's log front. Every form writes one line through UnityEngine.Debug: a tag or a channel
/// becomes a "[tag] " prefix. The colour only tinted the editor console, so it is not written.
/// </summary>
public static class Logger
{
    public enum CHANNELS
    {
        DEBUG_2,
        DEBUG_4
    }

    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void Log(string tag, string message)
    {
        Debug.Log(Tagged(tag, message));
    }

    public static void Log(string message, Color color)
    {
        Debug.Log(message);
    }

    public static void Log(string tag, string message, Color color)
    {
        Debug.Log(Tagged(tag, message));
    }

    public static void Log(string message, CHANNELS channel)
    {
        Debug.Log(Tagged(channel.ToString(), message));
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    public static void LogWarning(string tag, string message)
    {
        Debug.LogWarning(Tagged(tag, message));
    }

    public static void LogError(string message)
    {
        Debug.LogError(message);
    }

    public static void LogError(string tag, string message)
    {
        Debug.LogError(Tagged(tag, message));
    }

    /// <summary>
    /// The GameObject is handed to Debug as the context of the message.
    /// </summary>
    public static void LogError(string message, Color color, GameObject context)
    {
        Debug.LogError(message, context);
    }

    private static string Tagged(string tag, string message)
    {
        return "[" + tag + "] " + message;
    }
}
