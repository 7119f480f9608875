// Stand-in for the NativeToolkit plugin's local notifications: scheduling is recorded in ScheduledNotifications (a new one with the same id replaces the old); nothing reaches a device.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records local notifications in a static list and shows none: scheduling logs and replaces any
/// entry with the same id, clearing empties the list, and an engine reset also clears it.
/// </summary>
public static class NativeToolkit
{
    /// <summary>The notifications scheduled and not cleared, in scheduling order.</summary>
    public static readonly List<ScheduledNotification> ScheduledNotifications = new List<ScheduledNotification>();

    static NativeToolkit()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        ScheduledNotifications.Clear();
    }

    public static void ScheduleLocalNotification(string title, string message, int id = 0, int delayInMinutes = 0, string sound = "default_sound",
        bool vibrate = false, string smallIcon = "ic_notification", string largeIcon = "ic_notification_large")
    {
        Debug.Log("[NativeToolkit] notification " + id + " in " + delayInMinutes + " min: " + title);
        ScheduledNotifications.RemoveAll(n => n.id == id);
        ScheduledNotifications.Add(new ScheduledNotification(title, message, id, delayInMinutes, sound, vibrate, smallIcon, largeIcon));
    }

    public static void ClearAllLocalNotifications()
    {
        Debug.Log("[NativeToolkit] clear all notifications");
        ScheduledNotifications.Clear();
    }
}

/// <summary>One notification recorded by NativeToolkit.ScheduleLocalNotification.</summary>
public class ScheduledNotification
{
    public readonly string title;
    public readonly string message;
    public readonly int id;
    public readonly int delayInMinutes;
    public readonly string sound;
    public readonly bool vibrate;
    public readonly string smallIcon;
    public readonly string largeIcon;

    public ScheduledNotification(string title, string message, int id, int delayInMinutes, string sound, bool vibrate, string smallIcon, string largeIcon)
    {
        this.title = title;
        this.message = message;
        this.id = id;
        this.delayInMinutes = delayInMinutes;
        this.sound = sound;
        this.vibrate = vibrate;
        this.smallIcon = smallIcon;
        this.largeIcon = largeIcon;
    }
}
