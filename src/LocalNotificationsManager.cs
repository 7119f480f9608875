/*
 * Schedules the game's operating-system local notifications for when the player is away. Start
 * builds one element per notification kind, clears anything already scheduled, and loads state.
 * Load has the economy's notificationDAO fill each element, then decides which elements must show
 * and whether the player allows notifications. When the app is paused or this component is
 * disabled, CreateNotifications asks each element for a Notification, and Notify schedules it
 * through NativeToolkit together with its daily repeats. Resuming clears them all.
 */
using System;
using UnityEngine;

public class LocalNotificationsManager : Singleton<LocalNotificationsManager>
{	 		
	/// <summary>
	/// Mirrors the player's notification setting; Load and OnChangeNotifications set it. While it
	/// is false, CreateNotifications clears everything and schedules nothing.
	/// </summary>
	bool canCreateNotification;
	private DateTime lastMonday;
	private DateTime lastFriday;
	private string TAG = "LocalNotificationsManager";
    private string playerPrefsKey = "LocalNotificationsManager";

    /// <summary>
    /// Created in Start; Load and CreateNotifications read them, so both need Start to have run.
    /// </summary>
    public LocalNotificationElementOnTime notificacionRoulette;
    public LocalNotificationElementOnTime  notificacionGacha;
    public LocalNotificationElementOnTime  notificacionTickets;
    public LocalNotificationElementOnTime  notificacionCarTruckAvailable;
    public LocalNotificationElementOnTime  notificacionCarTruckNotClaimed;
    public LocalNotificationElementExpiredTime  notificacionBundlesStarterLeft;
    public LocalNotificationElementOnTime  notificacionBundlesNewBundleAvailable;
    public LocalNotificationElementOnTime  notificacionNewOfferAvailable;
    public LocalNotificationElementOnTime  notificacionMissionNotClaimed;
    public LocalNotificationElementOnTime notificacion5DaysNotPlaying;

	/// <summary>
	/// When set, each element's Launch skips its state checks and returns a short id-based delay.
	/// </summary>
	public bool isDebug;

	void Start () 
	{
		notificacionRoulette 				= new LocalNotificationElementOnTime(DataNotifications.ID_ROULETTE_AVAILABLE);
		notificacionGacha 					= new LocalNotificationElementOnTime(DataNotifications.ID_GACHA_AVAILABLE);
		notificacionTickets 				= new LocalNotificationElementOnTime(DataNotifications.ID_TICKETS_REFILLED);
		notificacionCarTruckAvailable 		= new LocalNotificationElementOnTime(DataNotifications.ID_CARTRUNK_AVAILABLE); 
		// The second arguments are in seconds: 4 * 3600 is four hours and 432000 is five days. For
		// the starter-pack kind, the four hours is the margin before expiry rather than timeLeft.
		notificacionCarTruckNotClaimed 		= new LocalNotificationElementOnTime(DataNotifications.ID_CARTRUNK_READY_TO_CLAIM, 4 * 3600); 
		notificacionBundlesStarterLeft 		= new LocalNotificationElementExpiredTime(DataNotifications.ID_STARTER_PACK_EXPIRED, 4 * 3600);
	    notificacionBundlesNewBundleAvailable = new LocalNotificationElementOnTime(DataNotifications.ID_BUNDLE_AVAILABLE);
		notificacionNewOfferAvailable 		= new LocalNotificationElementOnTime(DataNotifications.ID_OFFER_AVAILABLE);
		notificacionMissionNotClaimed 		= new LocalNotificationElementOnTime(DataNotifications.ID_MISSION_READY_TO_CLAIM, 4 * 3600);
		notificacion5DaysNotPlaying 		= new LocalNotificationElementOnTime(DataNotifications.ID_5_DAYS_NOT_PLAYING,432000);
	
		// The key becomes the bundle identifier followed by an underscore and the previous key.
		playerPrefsKey = Application.bundleIdentifier + "_" + playerPrefsKey;

        // Clearing before Load keeps notifications left from an earlier session from firing during
        // play.
        ClearNotifications();
		Load();	
	}
	
	/// <summary>
	/// These subscriptions keep the settings flag current and rerun Load on each autoload signal.
	/// OnDisable removes them and then schedules notifications, so they are set whenever the
	/// component is disabled.
	/// </summary>
	void OnEnable () 
	{
		ManagerPlayerSettigns.OnChangeNotifications += OnChangeNotifications;
        AutoSave.OnAutosaveSignal += Save;
		AutoLoad.OnAutoLoadSignal += Load;				
	}
	
	void OnDisable () 
	{
		ManagerPlayerSettigns.OnChangeNotifications -= OnChangeNotifications;
        AutoSave.OnAutosaveSignal -= Save;
		AutoLoad.OnAutoLoadSignal -= Load;
        CreateNotifications();
    }

	/// <summary>
	/// pauseStatus is true when the app goes to the background. Scheduling here as well covers the
	/// app being killed without OnDisable ever running.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{           
		if(pauseStatus)
		{
			Logger.Log(TAG, "OnApplicationPause generamos notificaciones por posible cierre forzado del juego");
			CreateNotifications();
		}
		else
		{
			// Back in the game, what was scheduled on pause must not fire while it is played.
			ClearNotifications();
		}
	}

    /// <summary>
    /// Launch is called without timeAcumulate, so on-time kinds get timeLeft / 60 minutes. Notify
    /// drops the null results.
    /// </summary>
    void CreateNotifications()
	{
		Logger.Log(TAG, "CreateNotifications");
		// A bundle or a mission to claim may have come up since Load.
		notificacionBundlesStarterLeft.mustShow 			= Singleton<ManagerBundle>.instance.data.isStarterPack;
		notificacionMissionNotClaimed.mustShow = Singleton<MissionsManager>.instance.MissionReadyToClaim();
		if(!canCreateNotification)
		{
			Logger.Log(TAG, "Usuario con notificaciones deshabilitadas");
			NativeToolkit.ClearAllLocalNotifications();
			return;
		}
		Logger.Log(TAG, "Usuario con notificaciones habilitadas");
        Notify(notificacionRoulette.Launch());
        Notify(notificacionGacha.Launch());
        Notify(notificacionTickets.Launch());
        Notify(notificacionCarTruckAvailable.Launch());
        Notify(notificacionCarTruckNotClaimed.Launch());
        Notify(notificacionBundlesStarterLeft.Launch());
        Notify(notificacionBundlesNewBundleAvailable.Launch());
        Notify(notificacionNewOfferAvailable.Launch());
        Notify(notificacionMissionNotClaimed.Launch());
        Notify(notificacion5DaysNotPlaying.Launch());
    }
    
	/// <summary>
	/// Takes effect at once: turning notifications off also clears pending ones, while turning them
	/// on schedules nothing until the next pause or disable.
	/// </summary>
	void OnChangeNotifications(bool enabled)
	{
		canCreateNotification = enabled;
		if(!enabled)
		{
			NativeToolkit.ClearAllLocalNotifications();
		}
	}
	
	void ClearNotifications()
	{
		NativeToolkit.ClearAllLocalNotifications();
	}


	/// <summary>
	/// Drops null results and zero or negative delays. Otherwise it schedules the notice under its
	/// own id with the shared sound, vibrate and icon settings, then adds its repeats.
	/// </summary>
	void Notify(Notification notification)
	{
		if (notification == null || notification.delayInMinutes <= 0)
        {
            return;
        }

	    Logger.Log(TAG, "-----> Creando notificacion: " + notification.title + ", en " + notification.delayInMinutes + " minutos");
	    NativeToolkit.ScheduleLocalNotification (
		    notification.title, 
		    notification.message, 
		    notification.id, 
		    notification.delayInMinutes, 
		    DataNotifications.SOUND_NOTIFICATION, 
		    DataNotifications.VIBRATE,
		    DataNotifications.ICON_NOTIFICATION_SMALL, 
		    DataNotifications.ICON_NOTIFICATION_LARGE);

		ReplyNotification(notification.title, notification.message, notification.id, notification.delayInMinutes, notification.daysToReply);
    }
	/// <summary>
	/// Takes the fields directly and schedules only when daysToReply is non-zero, then adds the
	/// repeats.
	/// </summary>
	void Notify(string title, string message, int id, int delayInMinutes,  int daysToReply)
	{
		if (daysToReply == 0)
        {
            return;
        }
		
	    NativeToolkit.ScheduleLocalNotification (
		    title,
		    message, 
		    id, 
		    delayInMinutes, 
		    DataNotifications.SOUND_NOTIFICATION, 
		    DataNotifications.VIBRATE,
		    DataNotifications.ICON_NOTIFICATION_SMALL, 
		    DataNotifications.ICON_NOTIFICATION_LARGE);

		ReplyNotification(title, message, id, delayInMinutes, daysToReply);
    }

    /// <summary>
    /// Each repeat is one day (1440 minutes) after the previous one and uses the next id up. For
    /// example, delay 240, id 9 and daysToReply 2 schedule id 10 at 1680 minutes and id 11 at 3120.
    /// A daysToReply of 0 or less schedules nothing.
    /// </summary>
    void ReplyNotification(string title, string message, int id, int delayInMinutes, int daysToReply)
	{
		int time = delayInMinutes;
		for (int i = 0; i < daysToReply; i++)
		{
			time += 1440;
			NativeToolkit.ScheduleLocalNotification (
				title,
				message, 
				id + (i+1), 	
				time, 
				DataNotifications.SOUND_NOTIFICATION, 
				DataNotifications.VIBRATE,
				DataNotifications.ICON_NOTIFICATION_SMALL, 
				DataNotifications.ICON_NOTIFICATION_LARGE);
			}	
	}

	void Save ()
	{
	}
    
    /// <summary>
    /// The DAO fills every element first; only afterwards do the starter-pack and mission elements
    /// take their mustShow from the bundle and mission managers, whatever the DAO set.
    /// </summary>
    void Load ()
	{
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionRoulette);
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionGacha);
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionTickets);
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionCarTruckAvailable);
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionCarTruckNotClaimed);
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionBundlesStarterLeft);
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionBundlesNewBundleAvailable);
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionNewOfferAvailable);
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacionMissionNotClaimed);
        Singleton<EconomyManager>.instance.notificationDAO.Initialice(notificacion5DaysNotPlaying);
        
        Singleton<ManagerCarInfo>.instance.AdvertCarTrunkReadyToClaim();
        Singleton<ManagerCarInfo>.instance.AdvertCarTrunkAvailable();
				
		notificacionBundlesStarterLeft.mustShow 			= Singleton<ManagerBundle>.instance.data.isStarterPack;
		notificacionMissionNotClaimed.mustShow = Singleton<MissionsManager>.instance.MissionReadyToClaim();
		canCreateNotification = Singleton<ManagerPlayerSettigns>.instance.enabledNotifications;
	}
}
