/*
 * Keeps a persisted timer between blueprint spawns. Each Load replaces the timer with a new
 * ChronometerItemsController keyed by the bundle id, so Start and every auto-load signal restart
 * it from saved data. Added time that completes an interval makes ManagerBluePrint reload its
 * blueprint before the timer restarts.
 */
using UnityEngine;

public class BluePrintChronometer : MonoBehaviour, ITimeable
{
    [SerializeField]
    ChronometerItemsController chronoController;
    string KEY_PLAYER_PREFS => Application.bundleIdentifier + "_BlueprintChronometer";

    void OnEnable()
    {
        // These subscriptions are paired with OnDisable, so a disabled object gets no auto-load or
        // stop-save calls.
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
        Load();
    }
    void OnStopSave(bool mustStopToSave)
    {
        chronoController.StopSave(mustStopToSave);
    }
    
    void Load()
    {
        chronoController = new ChronometerItemsController(
            KEY_PLAYER_PREFS, 
            Singleton<EconomyManager>.instance.blueprintDAO.GetTimeBetweentItems(),
            0f);
        chronoController.Load(true);
        chronoController.checkTimeFrozen = true;
    }

    public void AddTime(double timeAmount)
    {
        if (chronoController.AddTime(timeAmount))
        {
            Singleton<ManagerBluePrint>.instance.ReloadBlueprint();
            chronoController.Reload();
        }else if (chronoController.data.isAvailable)
            chronoController.Reload();
    }
}
