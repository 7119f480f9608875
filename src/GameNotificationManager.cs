/*
 * Shows in-game banner messages while enabled: ticket reloads, repaired gas stations, completed
 * mission slots and free roulette spins each produce a localized text. If no banner is showing,
 * the text goes straight to the listeners of OnLaunchTopNotificationCallBack; otherwise it waits
 * on a stack, so the latest queued text comes out first. The static flag canPlayTopNotif records
 * whether a banner is showing. The banner side must call LaunchNexTopNotification when a banner
 * ends, which pops the next waiting text or frees the flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pairs a notification type with a BulleyeInfo; the one-argument constructor leaves
/// collectionableInfo null.
/// </summary>
public class GameBottomNotificationItem 
{
	
	public GameNotificationType type;
	public BulleyeInfo collectionableInfo;
	public GameBottomNotificationItem(GameNotificationType type)
	{
		this.type = type;
	}
	public GameBottomNotificationItem(GameNotificationType type, BulleyeInfo collectionableInfo)
	{
		this.type = type;
		this.collectionableInfo = collectionableInfo;
	}
}


public class GameNotificationManager : MonoBehaviour
{	
	private Stack<GameBottomNotificationItem> bottomListNotification = new Stack<GameBottomNotificationItem>();
	
	#region delegates

	public delegate void LaunchTopNotificationCallBack(string text);
	public static event LaunchTopNotificationCallBack OnLaunchTopNotificationCallBack;
	
	public delegate void LaunchNextTopmNotificationCallBack();
	public static event LaunchNextTopmNotificationCallBack OnLaunchNextTopmNotification;
	
	#endregion

	

	/// <summary>
	/// These flags are static, so every instance shares them, and OnEnable resets both to true.
	/// canPlayTopNotif is false while a banner is showing.
	/// </summary>
	public static bool canPlayBottomNotif = true;
	public static bool canPlayTopNotif = true;	
	
	public GameObject pnLevelUp;//reference

	private Stack<string> topListNotification = new Stack<string>();//notifications stack

	/// <summary>
	/// Returns the GameObject of the first UICamera under the first UIRoot in the list; it throws
	/// if the list is empty or no camera is found.
	/// </summary>
	private GameObject currentUIRoot
	{
		get{return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;}
	}


	/// <summary>
	/// OnDisable removes the same handlers, so a disabled manager neither receives game events nor
	/// pops its stack when a banner ends.
	/// </summary>
	void OnEnable()
	{		
		ManagerTickets.OnTicketsAvaliable += TicketReloaded;
		GasStationTrigger.OnGasStationCollected += GasStationRepaired;
		MissionSlot.OnMissionSlotComplete += MissionSlotComplete;		
		ManagerBulleye.OnCollectionableInfoPicked += CollectionableInfoPicked;
		ManagerRoulette.OnRouletteAvaliable += RouletteAvaliable;		
		OnLaunchNextTopmNotification += NextTopNotification;
		canPlayTopNotif = true;
		canPlayBottomNotif = true;
	}
	
	void OnDisable()
	{
		ManagerTickets.OnTicketsAvaliable -= TicketReloaded;
		GasStationTrigger.OnGasStationCollected -= GasStationRepaired;
		MissionSlot.OnMissionSlotComplete -= MissionSlotComplete;		
		ManagerBulleye.OnCollectionableInfoPicked -= CollectionableInfoPicked;
		ManagerRoulette.OnRouletteAvaliable -= RouletteAvaliable;
		OnLaunchNextTopmNotification -= NextTopNotification;
	}
	
	/// <summary>
	/// This claim-or-queue pattern repeats in the three handlers below, each with its own
	/// localization key.
	/// </summary>
	public void TicketReloaded()
	{
		if(canPlayTopNotif)
		{
			// Claims the banner slot before raising the banner. NextTopNotification frees it once
			// the stack is empty, LaunchTopNotification when no banner is raised.
			canPlayTopNotif = false;
			LaunchTopNotification(Localization.Get("ingame_message_ticket"));
		}
		else
		{
			topListNotification.Push(Localization.Get("ingame_message_ticket"));		
		}
	}

	/// <summary>
	/// The station id is not used; only the message is shown.
	/// </summary>
	public void GasStationRepaired(string id)
	{
		if(canPlayTopNotif)
		{
			canPlayTopNotif = false;
			LaunchTopNotification(Localization.Get("ingame_message_car_repaired"));
		}
		else
		{
			topListNotification.Push(Localization.Get("ingame_message_car_repaired"));		
		}
	}	
	
	public void MissionSlotComplete(MissionSlot slot)
	{
		if(canPlayTopNotif)
		{
			canPlayTopNotif = false;
			LaunchTopNotification(Localization.Get("ingame_message_mission_complete"));
		}
		else
		{
			topListNotification.Push(Localization.Get("ingame_message_mission_complete"));		
		}
	}

	public void RouletteAvaliable()
	{
		if(canPlayTopNotif)
		{
			canPlayTopNotif = false;
			LaunchTopNotification(Localization.Get("spinwheel_free_spin_available"));
		}
		else
		{
			topListNotification.Push(Localization.Get("spinwheel_free_spin_available"));		
		}
	}


	void LaunchTopNotification(string msg)
	{
		// With no listener, or during a challenge, the message is dropped and the slot freed, as
		// no banner will end to free it.
		if(OnLaunchTopNotificationCallBack != null && !Scene2GameLogic.instance.onChallenge)
		{
			OnLaunchTopNotificationCallBack(msg);
		}
		else
		{
			canPlayTopNotif = true;
		}
	}
	/// <summary>
	/// Reached through LaunchNexTopNotification when a banner ends. With A then B queued, B shows
	/// first because the stack is last-in-first-out. The recursion keeps popping until a text
	/// reaches a listener or the stack is empty.
	/// </summary>
	void NextTopNotification()
	{
		if(topListNotification.Count == 0)
		{
			canPlayTopNotif = true;
			return;
		}
		string msg = topListNotification.Pop();		
		if(OnLaunchTopNotificationCallBack != null && !Scene2GameLogic.instance.onChallenge)
		{
			OnLaunchTopNotificationCallBack(msg);
		}
		else
		{
			// Dropped as in LaunchTopNotification; the next waiting message follows.
			NextTopNotification();
		}
	}
	public void CollectionableInfoPicked(BulleyeInfo info)
	{
	}
	
	/// <summary>
	/// The banner UI calls this when its message ends; raising the static event reaches the
	/// NextTopNotification of every enabled manager.
	/// </summary>
	public static void LaunchNexTopNotification()
	{
		if(OnLaunchNextTopmNotification != null)
		{
			OnLaunchNextTopmNotification();
		}
	}
}
