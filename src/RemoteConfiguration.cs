/*
 * Holds the remote configuration that the ad-placement and rate-us getters read, and decides when
 * to fetch it again. Awake loads the saved copy; Start hands its ads values to adsDAO and asks for
 * the file; a resume asks again. When a new configuration arrives, RefresRemoteData replaces and
 * saves it, and RefreshDate stores the time that IsTimeToRefresh measures from.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps the remote configuration (RemoteConfigurationBO) and says when to fetch it again: the file
/// is asked for at start and on resume, once amazon_refresh_rate seconds have passed since the
/// last answer.
/// </summary>
public class RemoteConfiguration : Singleton<RemoteConfiguration>
{
    public const string FILE_NAME = "remote_configuration.json";

    public RemoteConfigurationBO remoteConfigurationBO = new RemoteConfigurationBO();

    public AmazonRemoteConfiguration amazonRemoteConfiguration;

    private string KEY_REFRESH_DATE
    {
        get { return Application.bundleIdentifier + "_RemoteConfiguration_DATE"; }
    }

    public bool adplacementMenuToGarage
    {
        get { return remoteConfigurationBO.adplacement_menu_garage; }
    }

    public bool adplacementTopbarSettings
    {
        get { return remoteConfigurationBO.adplacement_topbar_configuration; }
    }

    public bool adplacementIngamePause
    {
        get { return remoteConfigurationBO.adplacement_ingame_pause; }
    }

    public bool globalBanner
    {
        get { return remoteConfigurationBO.global_banner; }
    }

    public bool rateUsEnable
    {
        get { return remoteConfigurationBO.rate_us_enable; }
    }

    void Awake()
    {
        // Runs in Awake so that Start hands adsDAO the values read here.
        remoteConfigurationBO.Load();
    }

    void Start()
    {
        Singleton<EconomyManager>.instance.adsDAO.Reload(remoteConfigurationBO.ads_values);
        amazonRemoteConfiguration.RequestConfigurationFile(false);
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            amazonRemoteConfiguration.RequestConfigurationFile(true);
        }
    }

    public bool IsTimeToRefresh()
    {
        string date = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_REFRESH_DATE, string.Empty);
        // An empty key means no date was ever stored, so a refresh is due at once. Otherwise the
        // key holds RefreshDate's ToBinary number: with a refresh rate of 3600, a date 1800
        // seconds old gives false.
        return date == string.Empty
            || (Singleton<ManagerTime>.instance.currentDateTime - DateTime.FromBinary(long.Parse(date, CultureInfo.InvariantCulture))).TotalSeconds >= remoteConfigurationBO.amazon_refresh_rate;
    }

    public string GetFileName()
    {
        return FILE_NAME;
    }

    /// <summary>
    /// Keeps the configuration received, also for the next start, and hands its ads values on.
    /// </summary>
    public void RefresRemoteData(RemoteConfigurationBO remoteConfigurationBO)
    {
        // The field is swapped before anything else, so the getters read the new values from here
        // on.
        this.remoteConfigurationBO = remoteConfigurationBO;
        remoteConfigurationBO.Save();
        remoteConfigurationBO.PrintResult();
        Singleton<EconomyManager>.instance.adsDAO.Reload(remoteConfigurationBO.ads_values);
    }

    public void RefreshDate()
    {
        // Invariant culture matches the parse in IsTimeToRefresh.
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_REFRESH_DATE, Singleton<ManagerTime>.instance.currentDateTime.ToBinary().ToString(CultureInfo.InvariantCulture));
    }
}
