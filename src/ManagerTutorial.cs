using System;
using UnityEngine;

/// <summary>
/// The tutorial steps the player has seen, kept through ManagerPlayerPrefs. Each step shows its
/// message once, the first time its moment comes.
/// </summary>
public class ManagerTutorial : Singleton<ManagerTutorial>
{
    /// <summary>
    /// Set while the car trunk tutorial runs; the trunk popup clears it when it opens.
    /// </summary>
    public bool carTrunk;
    public TutorialInfo infoFirstTimeTrunkFullInGame = new TutorialInfo();
    public TutorialInfo infoFirstTimeUpgradeable = new TutorialInfo();

    public GUIWdTutorialInfoMessage trunkFullMessage;
    public GUIWdTutorialInfoMessage upgradeableMessage;

    private string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_ManagerTutorial_"; }
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        CarTrunkChronometer.OnCarTrunkFull += OnCarTrunkFull;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        CarTrunkChronometer.OnCarTrunkFull -= OnCarTrunkFull;
    }

    void Start()
    {
        Load();
    }

    void Load()
    {
        infoFirstTimeTrunkFullInGame.isComplete = Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_PLAYER_PREFS + "TRUNK_FULL_IN_GAME");
        infoFirstTimeUpgradeable.isComplete = Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_PLAYER_PREFS + "UPGRADEABLE");
    }

    /// <summary>
    /// The first time the selected car can pay its next level, tells the player so.
    /// </summary>
    public void CheckUpgradeable()
    {
        CarInfo carInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;
        if (!infoFirstTimeUpgradeable.isComplete && carInfo.IsUnlock() && !carInfo.carProgress.isHighLevel()
            && Array.TrueForAll(carInfo.carProgress.GetNextLevel().prices, x => Singleton<ManagerBilling>.instance.GetBalance(x.currency) >= x.amount))
        {
            Complete(infoFirstTimeUpgradeable, "UPGRADEABLE", upgradeableMessage);
        }
    }

    void OnCarTrunkFull()
    {
        if (!infoFirstTimeTrunkFullInGame.isComplete && Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.GAME)
        {
            Complete(infoFirstTimeTrunkFullInGame, "TRUNK_FULL_IN_GAME", trunkFullMessage);
        }
    }

    void Complete(TutorialInfo tutorialInfo, string key, GUIWdTutorialInfoMessage message)
    {
        tutorialInfo.isComplete = true;
        Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_PLAYER_PREFS + key, true);
        NGUITools.AddChild(UIRootController.currentUIRoot, message.gameObject);
    }
}
