using System;
using UnityEngine;

/// <summary>
/// Challenge tickets in the wallet: refilled one at a time by a timer up to MAX_ITEMS_SAVED, or
/// given by prizes and the refill purchase. The wallet starts full; the timer runs while it is not.
/// </summary>
public class ManagerTickets : Singleton<ManagerTickets>, ITimeable
{
    public delegate void TicketsAvaliableCallBack();

    public static event TicketsAvaliableCallBack OnTicketsAvaliable;

    public int MAX_ITEMS_SAVED = 5;

    public ChronometerItemsController chronoTickets;

    private string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_ManagerTickets"; }
    }

    private int balance
    {
        get { return Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY); }
    }

    void Awake()
    {
        Load();
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
        BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
        BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
    }

    void Start()
    {
        Singleton<ManagerTime>.instance.AddToTimeableList(this);
    }

    void OnStopSave(bool mustStopToSave)
    {
        chronoTickets.StopSave(mustStopToSave);
    }

    void Load()
    {
        bool firstTime = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty) == string.Empty;
        chronoTickets = new ChronometerItemsController(KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.challengeDAO.timeBetweenTickets);
        chronoTickets.Load(true);
        if (firstTime)
        {
            GiveAll();
        }
    }

    /// <summary>
    /// A ticket spent starts the refill timer at once.
    /// </summary>
    void OnCurrencyBalanceChanged(CurrencyType currencyType)
    {
        if (currencyType == CurrencyType.TICKET_CURRENCY && chronoTickets.data.isAvailable && balance < MAX_ITEMS_SAVED)
        {
            chronoTickets.Reload();
        }
    }

    /// <summary>
    /// Gives one ticket each time the timer ends, as many as the time covers, until the wallet is
    /// full.
    /// </summary>
    public void AddTime(double timeAmount)
    {
        while (balance < MAX_ITEMS_SAVED && timeAmount > 0)
        {
            if (chronoTickets.data.isAvailable)
            {
                chronoTickets.Reload();
            }
            double step = Math.Min(timeAmount, chronoTickets.data.timeLeft);
            timeAmount -= step;
            if (chronoTickets.AddTime(step))
            {
                Give(1);
            }
        }
    }

    public void Give(int amount)
    {
        Singleton<ManagerBilling>.instance.Give(CurrencyType.TICKET_CURRENCY, amount);
        if (OnTicketsAvaliable != null)
        {
            OnTicketsAvaliable();
        }
    }

    /// <summary>
    /// Fills the tickets up to MAX_ITEMS_SAVED.
    /// </summary>
    public void GiveAll()
    {
        if (balance < MAX_ITEMS_SAVED)
        {
            Give(MAX_ITEMS_SAVED - balance);
        }
    }
}
