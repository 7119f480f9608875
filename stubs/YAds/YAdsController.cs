// Stand-in for the YAds ad SDK's YAdsController (global namespace, as its callers use it without a using): ads are not rebuilt; each call is logged and recorded in Calls, and a video counts as watched at once.
using System.Collections.Generic;
using UnityEngine;

public class YAdsController : MonoBehaviour
{
    /// <summary>Every ad requested, in order.</summary>
    public static readonly List<YAdsCall> Calls = new List<YAdsCall>();

    static YAdsController()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        Calls.Clear();
    }

    public static void ShowInsert(int id, string label)
    {
        Record("Insert", id, label, null);
    }

    public static void ShowFullVideo(int id, string label)
    {
        Record("FullVideo", id, label, null);
    }

    public static void ShowVideo(int id, string label, string extra)
    {
        Record("Video", id, label, extra);
    }

    static void Record(string kind, int id, string label, string extra)
    {
        Debug.Log("[YAds] " + kind + " " + id + " " + label + " (shown and closed)");
        Calls.Add(new YAdsCall(kind, id, label, extra));
    }
}

/// <summary>One recorded ad call.</summary>
public class YAdsCall
{
    public readonly string kind;
    public readonly int id;
    public readonly string label;
    public readonly string extra;

    public YAdsCall(string kind, int id, string label, string extra)
    {
        this.kind = kind;
        this.id = id;
        this.label = label;
        this.extra = extra;
    }
}
