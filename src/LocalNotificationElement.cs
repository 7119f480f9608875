/*
 * Describes one local notification. The constructor loads a localized title and message by id and
 * marks the element shown and enabled. Launch then turns it into a Notification with a delay in
 * minutes, or returns null when it must not be scheduled. The on-time kind takes the delay from
 * timeLeft, while the expired-time kind first subtracts a fixed margin, timeLess. In debug mode
 * both kinds skip their checks and use a delay derived from the id.
 */
using UnityEngine;

[System.Serializable]
public abstract class LocalNotificationElement
{
    public bool enable;
    public bool mustShow;
    /// <summary>
    /// Read in seconds: Launch divides it by 60 to get minutes.
    /// </summary>
    public float timeLeft;
    public int priority;
    public int id;
    
    public string title;
    public string message;

    /// <summary>
    /// Number of daily repeats, passed on as the Notification's daysToReply.
    /// </summary>
    public int days;

    /// <summary>
    /// LoadProperties runs before mustShow and enable are set, so every new element starts shown
    /// and enabled, whatever its id.
    /// </summary>
    public LocalNotificationElement(int id)
    {
        this.id = id;
        
        LoadProperties( id);

        mustShow = true;
        enable = true;
    }

    /// <summary>
    /// Any id without a case here, such as the 100 to 400 ids in DataNotifications, gets fixed
    /// placeholder texts instead of localized ones.
    /// </summary>
    private void LoadProperties(int id)
    {
        switch (id)
        {
            case DataNotifications.ID_ROULETTE_AVAILABLE:
                title = Localization.Get("local_notifications_free_spin_title");
                message = Localization.Get("local_notifications_free_spin_info");
                break;
            case DataNotifications.ID_GACHA_AVAILABLE:
                title = Localization.Get("local_notification_gacha_title");
                message = Localization.Get("local_notification_gacha_info");
                break;
            case DataNotifications.ID_CARTRUNK_AVAILABLE:
                title = Localization.Get("local_notification_car_trunk_ready_title");
                message = Localization.Get("local_notification_car_trunk_ready_info");
                break;
            case DataNotifications.ID_TICKETS_REFILLED:
                title = Localization.Get("local_notifications_all_tickets_title");
                message = Localization.Get("local_notifications_all_tickets_info");
                break;
            case DataNotifications.ID_STARTER_PACK_EXPIRED:
                title = Localization.Get("local_notification_starter_pack_title");
                message = Localization.Get("local_notification_starter_pack_info");
                break;
            case DataNotifications.ID_BUNDLE_AVAILABLE:
                title = Localization.Get("local_notification_bundle_title");
                message = Localization.Get("local_notification_bundle_info");
                break;
            case DataNotifications.ID_CARTRUNK_READY_TO_CLAIM:
                title = Localization.Get("local_notification_car_trunk_two_hours_title");
                message = Localization.Get("local_notification_car_trunk_two_hours_info");
                break;
            case DataNotifications.ID_OFFER_AVAILABLE:
                title = Localization.Get("local_notification_title");
                message = Localization.Get("local_notification_info");
                break;
            case DataNotifications.ID_MISSION_READY_TO_CLAIM:
                title = Localization.Get("local_notification_mission_claim_title");
                message = Localization.Get("local_notification_mission_claim_info");
                break;
            case DataNotifications.ID_5_DAYS_NOT_PLAYING:
                title = Localization.Get("local_notification_retention_title");
                message = Localization.Get("local_notifications_retention_info");
                break;
            default:
                title = "not found";
                message = "descripcion not found";
                break;
        }
    }
    /// <summary>
    /// timeAcumulate is a floor on the delay in the on-time kind; the expired-time kind ignores it.
    /// </summary>
    public abstract Notification Launch(float timeAcumulate = 0f);

}
[System.Serializable]
public class LocalNotificationElementOnTime : LocalNotificationElement
{

    public LocalNotificationElementOnTime(int id) : base(id)
    {
    }

    public LocalNotificationElementOnTime(int id, float timeLeft) : base(id)
    {
        this.timeLeft = timeLeft;
    }

    public override Notification Launch(float timeAcumulate = 0f)
    {
        // The debug delay is id * 2.2, truncated: id 4 gives 8 minutes and id 1 gives 2.
        if (Singleton<LocalNotificationsManager>.instance.isDebug)
        {
            return new Notification(id, title, message, (int)(id * 2.2), days);
        }
        // A hidden or disabled element, or one with no time left, yields null, and Notify then
        // skips it.
        if (!mustShow || !enable || timeLeft <= 0)
        {
            Debug.Log("*****> Notificacion no lanzada: " + title + ", mustShow: " + mustShow + ", enable: " + enable + ", timeLeft: " + timeLeft);
            return null;
        }
        // With timeLeft 14400 and timeAcumulate 0, the delay is 14400 / 60 = 240 minutes. With
        // timeLeft 30 and timeAcumulate 45, timeAcumulate is taken as the minute count unchanged,
        // giving 45.
        return new Notification(id, title, message, (timeLeft > timeAcumulate) ? (int)(timeLeft / 60f) : (int)timeAcumulate, days);
    }
}
[System.Serializable]
public class LocalNotificationElementExpiredTime : LocalNotificationElement
{
    /// <summary>
    /// Margin in seconds taken off timeLeft, so the notice fires that long before the time runs
    /// out.
    /// </summary>
    public float timeLess;
    public LocalNotificationElementExpiredTime(int id, float timeLess) : base(id)
    {
        this.timeLess = timeLess;
    }

    public override Notification Launch(float timeAcumulate = 0f)
    {
        if (Singleton<LocalNotificationsManager>.instance.isDebug)
        {
            return new Notification(id, title, message, (int)(id * 2.2), days);
        }
        if (!mustShow || !enable)
        {
            return null;
        }
        // With timeLeft 20000 and timeLess 14400, 5600 s remain, giving 93 minutes. Any timeLeft
        // of 14400 or less yields null.
        var time = timeLeft - timeLess;
        if (time > 0)
        {
            return new Notification(id, title, message, (int)(time / 60f), days);
        }
        return null;
    }
}
