/*
 * Holds the remotely delivered settings: ad placement switches, cross-promotion entries, a rating
 * link, a server list and nested ad tables, each with a default used when no value is loaded.
 * JsonUtility fills instances either from the downloaded file or from a JSON copy kept in player
 * prefs under a bundle-specific key. Save writes the current fields to that key, and Load reads
 * them back over the defaults. PrintResult only logs the fields. RemoteAdsBO groups the three ad
 * arrays nested under ads_values.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RemoteConfigurationBO 
{
    /// <summary>
    /// Private and without a serialization attribute, so JsonUtility neither writes nor reads it.
    /// </summary>
    private string TAG = "RemoteConfigurationBO";
    /// <summary>
    /// The int fields have no initialiser, so any key missing from both the JSON and the saved copy
    /// stays 0.
    /// </summary>
    public int amazon_refresh_rate;
    public bool adplacement_menu_garage = true;
    public bool adplacement_workshop = true;
    public bool adplacement_topbar_configuration = true;
    public bool adplacement_topbar_gacha = true;
    public bool adplacement_ingame_pause = true;
    public bool adplacement_challenge_score_panel = true;
    public bool global_banner = true;
    public int crosspromo_status;
    public string link_more_games = "itms://itunes.apple.com/us/artist/id100000000";

    #region CROSSPROMO NORMAL
    public string link_normal_menu = string.Empty;
    public int screenshot_normal_menu;
    public string game_name_normal_menu = string.Empty;
    public int menu_crosspromo_first_time;
    public int menu_times_crosspromo;
    public string link_normal_pause = string.Empty;
    public int screenshot_normal_pause;
    public string game_name_normal_pause = string.Empty;
    public bool pause_mode_persistent;
    #endregion

    #region CROSSPROMO FORCED
    public string link_forced_crosspromo = string.Empty;
    public int screenshot_forced_crosspromo;
    public string game_name_forced = string.Empty;
    #endregion

    public string rate_us_link = "itms://itunes.apple.com/us/app/id100000001";
    public bool rate_us_enable = true;
    /// <summary>
    /// JsonUtility replaces an array as a whole when the JSON has the key, so these entries are not
    /// merged with loaded ones.
    /// </summary>
    public string[] servers = new string[] { "time.google.com", "time.nist.gov", "time.windows.com" };

    /// <summary>
    /// Nested serializable object; its arrays are filled from the ads_values key of the JSON.
    /// </summary>
    public RemoteAdsBO ads_values;

    /// <summary>
    /// Includes the bundle identifier, so apps with different identifiers keep separate saved
    /// copies.
    /// </summary>
    string KEY_PLAYER_PREFS
    {
        get
        {
            return Application.bundleIdentifier + "_RemoteConfigurationBO";
        }
    }

    public void Load()
    {
        // Cargar configuracion de player prefs
        string file = ManagerPlayerPrefs.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
        // Skips both an absent entry and an empty object, leaving the field defaults in place.
        if (file != string.Empty && file != "{}")
        {
            try
            {
                JsonUtility.FromJsonOverwrite(file, this);
            }
            catch (System.ArgumentException e)
            {
                Logger.LogWarning(TAG, "Elemento mal parseado en Load: " + e.Message);
            }
        }
    }

    public void Save()
    {
        // Stores every public field, including ads_values, so that Load can restore the last saved
        // configuration.
        ManagerPlayerPrefs.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(this));
    }

    public void PrintResult()
    {
        Logger.Log(TAG, "Configuration Testing *********************");
        Logger.Log(TAG, "adplacement_menu_garage: " + adplacement_menu_garage);
        Logger.Log(TAG, "adplacement_workshop: " + adplacement_workshop);
        Logger.Log(TAG, "adplacement_topbar_configuration: " + adplacement_topbar_configuration);
        Logger.Log(TAG, "adplacement_topbar_gacha: " + adplacement_topbar_gacha);
        Logger.Log(TAG, "adplacement_ingame_pause: " + adplacement_ingame_pause);
        Logger.Log(TAG, "adplacement_challenge_score_panel: " + adplacement_challenge_score_panel);
        Logger.Log(TAG, "global_banner: " + global_banner);
        Logger.Log(TAG, "crosspromo_status: " + crosspromo_status);
        Logger.Log(TAG, "link_more_games: " + link_more_games);
        Logger.Log(TAG, "link_normal_menu: " + link_normal_menu);
        Logger.Log(TAG, "screenshot_normal_menu: " + screenshot_normal_menu);
        Logger.Log(TAG, "game_name_normal_menu: " + game_name_normal_menu);
        Logger.Log(TAG, "menu_crosspromo_first_time: " + menu_crosspromo_first_time);
        Logger.Log(TAG, "menu_times_crosspromo: " + menu_times_crosspromo);
        Logger.Log(TAG, "link_normal_pause: " + link_normal_pause);
        Logger.Log(TAG, "screenshot_normal_pause: " + screenshot_normal_pause);
        Logger.Log(TAG, "game_name_normal_pause: " + game_name_normal_pause);
        Logger.Log(TAG, "pause_mode_persistent: " + pause_mode_persistent);
        Logger.Log(TAG, "link_forced_crosspromo: " + link_forced_crosspromo);
        Logger.Log(TAG, "screenshot_forced_crosspromo: " + screenshot_forced_crosspromo);
        Logger.Log(TAG, "game_name_forced: " + game_name_forced);
        Logger.Log(TAG, "rate_us_link: " + rate_us_link);
        Logger.Log(TAG, "rate_us_enable: " + rate_us_enable);
        foreach (string server in servers)
            Logger.Log(TAG, "servers: " + server);
        Logger.Log(TAG, "Configuration Testing end *********************");

        Logger.Log(TAG, "Archivo de configuración remoto de actualizado y cargado correctamente");
    }
}
[System.Serializable]
public class RemoteAdsBO
{
    public AdsBO[] ads;
    public AdsPlayerBO[] ads_player;
    public AdsPlayerPurchaserB0[] ads_player_purchaser;
}
