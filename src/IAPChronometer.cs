/*
 * Runs two linked countdowns for the in-app purchase offers and keeps bundle and car offers, plus
 * local notification timers, in step with them. Each tick goes through AddTime, which passes the
 * elapsed time to both ChronometerItemsController instances. When one of them reports true, the
 * code reloads the other and either clears or activates car offers and bundles. Load rebuilds both
 * controllers from the economy data each time the object starts or AutoLoad fires. OnStopSave
 * forwards the save-stop flag to both controllers.
 */
using UnityEngine;

public class IAPChronometer : Singleton<IAPChronometer>, ITimeable {
    #region Unity variables y atributos

    [SerializeField]
    public ChronometerItemsController chronoController;
    [SerializeField]
    public ChronometerItemsController chronoControllerWaiting;

    #endregion

    #region Atributos
    private string KEY_PLAYER_PREFS {
        get {
            // Both controllers are keyed from this prefix, and the waiting one adds a "_WAITING"
            // suffix, so they are stored under separate keys.
            return Application.bundleIdentifier + "_" + "IAPChronometer";
        }
    }

    #endregion

    #region OnEvents

    void OnEnable() {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
    }

    void OnDisable() {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
    }

    void Start() {
        Load();
    }

    #endregion

    #region ITimeable implementation

    public void AddTime(double timeAmount) {
        // When the starter timer reports true, the waiting timer restarts and the current car
        // offers and bundles are cleared.
        if (chronoController.AddTime(timeAmount)) {
            chronoControllerWaiting.Reload();
            Singleton<ManagerCarDiscountOffer>.instance.ReloadCarOffers();
            Singleton<ManagerBundle>.instance.ReloadBunde();
        }

        // When the waiting timer reports true, the starter timer restarts and fresh car offers and
        // bundles are activated.
        if (chronoControllerWaiting.AddTime(timeAmount)) {
            chronoController.Reload();
            Singleton<ManagerCarDiscountOffer>.instance.ActiveCarOffers();
            Singleton<ManagerBundle>.instance.ActiveBundle();
        }

        // If both timers are available at once, only the starter timer is restarted.
        if (chronoController.data.isAvailable && chronoControllerWaiting.data.isAvailable) {
            chronoController.Reload();
        }

        // These run on every call, so the notification countdowns always mirror the latest
        // timeLeft values.
        Singleton<LocalNotificationsManager>.instance.notificacionBundlesStarterLeft.timeLeft = chronoController.data.timeLeft;
        Singleton<LocalNotificationsManager>.instance.notificacionBundlesNewBundleAvailable.timeLeft = chronoControllerWaiting.data.timeLeft;
        Singleton<LocalNotificationsManager>.instance.notificacionNewOfferAvailable.timeLeft = chronoControllerWaiting.data.timeLeft;
    }

    void OnStopSave(bool mustStopToSave) {
        chronoController.StopSave(mustStopToSave);
        chronoControllerWaiting.StopSave(mustStopToSave);
    }

    #endregion

    #region Load / Save
    private void Load() {
        // Each call makes new controller objects, which replaces any controllers assigned in the
        // inspector.
        chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.bundleDAO.GetStarterBundleTimer(), 0);
        chronoController.Load(false);

        chronoControllerWaiting = new ChronometerItemsController(KEY_PLAYER_PREFS + "_WAITING", Singleton<EconomyManager>.instance.bundleOfferParamsDAO.GetRandomTime(), 0);
        chronoControllerWaiting.Load(true);
    }
    #endregion
}
