/*
 * Holds the constants the notification code shares: the icon names, sound and vibrate settings
 * passed with each scheduled local notification, and the ids that LocalNotificationElement maps to
 * localized titles and messages.
 */
using UnityEngine;

public class DataNotifications : MonoBehaviour
{
	public const string ICON_NOTIFICATION_SMALL = "ic_notification";
	public const string ICON_NOTIFICATION_LARGE = "ic_notification_large";
	public const string SOUND_NOTIFICATION = "";
	public const bool VIBRATE = false;
	
	public const int ID_REMEMBER_PLAY_SUNDAY = 100;
	public const int ID_REMEMBER_PLAY_SATURDAY = 200;
	public const int ID_FREE_ROULETTE = 300;
	public const int ID_TICKETS = 400;
	
	/// <summary>
	/// ReplyNotification schedules each daily repeat under the id plus its day count. So a
	/// notification with repeats also takes the ids just above its own.
	/// </summary>
	public const int ID_ROULETTE_AVAILABLE = 1;
	public const int ID_GACHA_AVAILABLE = 2;
	public const int ID_CARTRUNK_AVAILABLE = 3;
	public const int ID_TICKETS_REFILLED = 4;
	public const int ID_STARTER_PACK_EXPIRED = 5;
	public const int ID_BUNDLE_AVAILABLE = 6;
	public const int ID_CARTRUNK_READY_TO_CLAIM = 8;
	public const int ID_OFFER_AVAILABLE = 9;
	public const int ID_MISSION_READY_TO_CLAIM = 11;
	public const int ID_5_DAYS_NOT_PLAYING = 12;

    public const int HOUR_DEFAULT_REMEMBER = 18;
	public const int HOUR_DEFAULT_FIRST = 9;
    public const int MINUTE_DEFAULT = 0;
    public const int SECONDS_DEFAULT = 0;
    public const int TIME_TO_RELOAD_TICKET = 3;
    public const int LIMIT_DOWN = 8;
    public const int LIMIT_UP = 22;
}
