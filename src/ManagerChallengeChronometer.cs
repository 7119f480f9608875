using System.Collections.Generic;
using EconomyModel;
using UnityEngine;

/// <summary>
/// Rotates the available challenges on a timer and knows the car each one requires. Each rotation
/// takes the next challengesByRotation definitions of the economy data, in order and wrapping
/// around; the rotation and its timer are saved.
/// </summary>
public class ManagerChallengeChronometer : Singleton<ManagerChallengeChronometer>, ITimeable
{
    public delegate void ChallengesAvailableReloadCallBack();

    public static event ChallengesAvailableReloadCallBack OnChallengesAvailableReload;

    public ChronometerItemsController chronoController;

    public _ManagerChallengeChronometer managerData;

    private string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_ManagerChallengeChronometer"; }
    }

    void Awake()
    {
        Load();
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
    }

    void Start()
    {
        Singleton<ManagerTime>.instance.AddToTimeableList(this);
    }

    void OnStopSave(bool mustStopToSave)
    {
        chronoController.StopSave(mustStopToSave);
    }

    /// <summary>
    /// Reads the saved rotation; with none saved yet the first one starts.
    /// </summary>
    void Load()
    {
        double timeBetweenRotations = Singleton<EconomyManager>.instance.challengeDAO.timeBetweenRotations;
        chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS + "_Chrono", timeBetweenRotations, timeBetweenRotations);
        chronoController.Load(false);
        managerData = new _ManagerChallengeChronometer();
        string json = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
        if (json == string.Empty)
        {
            ReloadChallenges(0);
        }
        else
        {
            JsonUtility.FromJsonOverwrite(json, managerData);
            FillAvailables();
        }
    }

    /// <summary>
    /// When the timer ends, the next rotation starts and the timer again.
    /// </summary>
    public void AddTime(double timeAmount)
    {
        if (chronoController.AddTime(timeAmount))
        {
            chronoController.Reload();
            ReloadChallenges(managerData.rotation + 1);
        }
    }

    void ReloadChallenges(int rotation)
    {
        ChallengeDAO challengeDAO = Singleton<EconomyManager>.instance.challengeDAO;
        int count = Mathf.Min(challengeDAO.challengesByRotation, challengeDAO.challenges.Count);
        managerData.rotation = rotation;
        managerData.challengeIds = new int[count];
        managerData.carIds = new int[count];
        for (int i = 0; i < count; i++)
        {
            ChallengeDAO.Definition definition = challengeDAO.challenges[(rotation * count + i) % challengeDAO.challenges.Count];
            managerData.challengeIds[i] = definition.challengeID;
            managerData.carIds[i] = definition.carId;
        }
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(managerData));
        FillAvailables();
        if (OnChallengesAvailableReload != null)
        {
            OnChallengesAvailableReload();
        }
    }

    void FillAvailables()
    {
        managerData.availablesChallenges = new Dictionary<string, int>();
        for (int i = 0; i < managerData.challengeIds.Length; i++)
        {
            ChallengeInfo challengeInfo = Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(managerData.challengeIds[i]);
            managerData.availablesChallenges[challengeInfo.playerPrefsKey] = managerData.carIds[i];
        }
    }

    /// <summary>
    /// The id of the car the challenge saved under playerPrefsKey requires: 0 for any car, -1 when
    /// the challenge is not in the rotation.
    /// </summary>
    public int GetCarRequirement(string playerPrefsKey)
    {
        int carId;
        return managerData.availablesChallenges.TryGetValue(playerPrefsKey, out carId) ? carId : -1;
    }
}
