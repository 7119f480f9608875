/*
 * Main challenge panel: fills one row widget per currently available challenge, shows ticket
 * balance, price and chronometers, and buys ticket refills. Enabling subscribes to balance,
 * challenge-reload and ticket events, caches the ticket virtual market, then redraws. The market
 * must be cached before UpdateGUI, which reads its price. Update rewrites both countdown labels
 * every frame.
 */
using UnityEngine;
using System;

public class GUIPnChallengeMain : MonoBehaviour
{
    [Header("Tickets")]
	public UIWidget wdAllTickets;
	public UILabel lbTicketsCrono;
	public UILabel lbTicketsAmount;
	public UILabel lbTicketsPrice;
	public UIWidget wdTicketsCrono;
	public UIWidget wdBuyTicketsButton;
	public UILabel lbFreeTicketsTitle;

	public GUIWdChallengeMain[] challengesArray;
	public ChallengeInfo[] elementos;
	public GUIWdChallengePanelInfo guiWdChallengePanelInfo;

	public UILabel lbChallengeResetCrono; 
	
	VirtualMarket virtualMarket;
	
	void OnEnable()
	{
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		ManagerChallengeChronometer.OnChallengesAvailableReload += OnChallengesAvailableReload;
		ManagerTickets.OnTicketsAvaliable += UpdateGUI;

		// Must run before UpdateGUI and RefillTickets, both of which read virtualMarket.
		virtualMarket = Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore(CreditStore.TICKET);

		UpdateGUI();

		OnChallengesAvailableReload();
	}

	void OnDisable()
	{
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
		ManagerChallengeChronometer.OnChallengesAvailableReload -= OnChallengesAvailableReload;
		ManagerTickets.OnTicketsAvaliable -= UpdateGUI;
	}

	void OnCurrencyBalanceChanged(CurrencyType currencyType)
	{
		UpdateGUI();
	}

	void Update()
	{
		// Without internet both countdowns show a placeholder instead of the chronometer time.
		if( Singleton<ManagerTime>.instance.isInternetAvailable )
		{
			lbChallengeResetCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerChallengeChronometer>.instance.chronoController.data.timeLeft, false);
			lbTicketsCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerTickets>.instance.chronoTickets.data.timeLeft, false);
		}
		else
		{
			const string noTime = "--:--:--";
			lbTicketsCrono.text = noTime;
			lbChallengeResetCrono.text = noTime;
		}
	}
	
	/// <summary>
	/// Rebuilds elementos from the chronometer's challenge ids, then hands row i its 1-based
	/// position, challenge and carIds[i]. challengesArray and carIds need at least as many entries
	/// as challengeIds, or indexing throws.
	/// </summary>
	void OnChallengesAvailableReload()
	{
		int[] carIds = Singleton<ManagerChallengeChronometer>.instance.managerData.carIds;

		elementos = new ChallengeInfo[Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds.Length];
		for (int i = 0, j = elementos.Length; i < j; i++)
		{
			elementos[i] = Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds[i]);
		}

		for (int i = 0; i < elementos.Length; i++) 
		{
			GUIWdChallengeMain guiWdChallengeMain = challengesArray[i];
			// Passing i+1 makes the first row index 1, which makes that row select itself.
			guiWdChallengeMain.UpdateElementInfo(i+1, elementos[i], carIds[i], this);
		}
	}

	public void RefillTickets()
	{
        // Tags the coming purchase for analytics before Buy starts it.
        Singleton<ManagerBilling>.instance.billingStoreListener.atributionPurchaseType = Analitycs_PURCHASE_ATTRIBUTION_TYPE.TICKETS_CHALLENGE;
		virtualMarket.Buy(BuyRefillTickets);
	}
	
	/// <summary>
	/// Purchase callback: starts the ticket timer pop-up and redraws the balance.
	/// </summary>
	void BuyRefillTickets()
	{
		Singleton<ManagerPopUps>.instance.LaunchTicketTimer();
		UpdateGUI();
	}
	
	void UpdateGUI()
	{
        Debug.Log("GUIPnChallengeMain.UpdateGUI::::::::::::::" + gameObject.name);
		// Finds the icon by hierarchy path and hides its parent, so a renamed child makes Find
		// return null.
		transform.Find ("wdBody/wdChallengeInfo/wdBestScore/spIconAndroid").gameObject.transform.parent.gameObject.SetActive(false);
		int tickets = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);
		// The maximum shown is a fixed 5; it is not read from MAX_ITEMS_SAVED.
		lbTicketsAmount.text = tickets+"/5";
		lbTicketsPrice.text = virtualMarket.purchaseType.amount + " " + virtualMarket.purchaseType.currencyCode;
		// Each widget is optional; null checks let the panel work without it. Below the cap the
		// timer and free-tickets title show; at or above it the full-tickets widget shows instead.
		if( wdTicketsCrono ) 
		{
			NGUITools.SetActive(wdTicketsCrono.gameObject, tickets < Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
		}

		if( wdBuyTicketsButton )
		{
			NGUITools.SetActive(wdBuyTicketsButton.gameObject, tickets < Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
			NGUITools.SetActive(wdBuyTicketsButton.gameObject, false);
		}

		if( lbFreeTicketsTitle ) 
		{
			NGUITools.SetActive(lbFreeTicketsTitle.gameObject, tickets < Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
		}

		if( wdAllTickets )
		{
			NGUITools.SetActive(wdAllTickets.gameObject, tickets >= Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
		}
    }
}
