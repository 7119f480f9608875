/*
 * Sets up the saved-progress managers on the persistent managers object and builds, as prefabs,
 * the popups they show. AddSavedProgress writes a stored flag first, then adds ManagerPlayerPrefs
 * with its cloud controller and four popups, ManagerTime with its no-internet popup, and the
 * cloud, social and autosave managers. Each popup comes from Popup, which gives Engine.BuildPrefab
 * a factory that makes a root object, adds the window component and lets a fill callback add
 * labels and buttons. Button adds a UIWidget child and wires its click to a named method on the
 * window.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public static partial class GameScenes
{
    /// <summary>
    /// The saved progress, the clock, the cloud save and sign-in. The consent screen is not part of
    /// the game's code: its answer is given here, before the managers wake, as that screen would.
    /// </summary>
    static partial void AddSavedProgress(GameObject managers)
    {
        // Written before any manager is added, because AddComponent on an active object runs its
        // Awake at once, so a later write would come too late for it.
        ObscuredPrefs.SetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, true);
        ManagerPlayerPrefs prefs = managers.AddComponent<ManagerPlayerPrefs>();
        prefs.cloudController = managers.AddComponent<CloudPrefsAndroidController>();
        prefs.wdCloudConflict = SavedProgressPrefabs.CloudConflict();
        prefs.wdOverriteData = SavedProgressPrefabs.Popup<GUIWdOverrideCloudData>("wdOverrideCloudData", (w, go) =>
        {
            w.lblMessageInfo = SavedProgressPrefabs.Child<UILabel>(go, "lbMessage");
            // Button returns the button's object, so the label goes under btnOverrideDataFromCloud
            // rather than under the popup root.
            w.lblButtonInfo = SavedProgressPrefabs.Child<UILabel>(SavedProgressPrefabs.Button(go, "btnOverrideDataFromCloud", w, "OverrideDataFromCloud"), "lbButton");
            SavedProgressPrefabs.Button(go, "btnNotOverrideData", w, "NotOverrideData");
        });
        prefs.wdLoginCanceled = SavedProgressPrefabs.Popup<GUIWdLoginCanceled>("wdLoginCanceled", (w, go) =>
        {
            SavedProgressPrefabs.Button(go, "btnLoginToGoogleServices", w, "LoginToGoogleServices");
            SavedProgressPrefabs.Button(go, "btnContinueAnyway", w, "ContinueAnyway");
        });
        prefs.wdCloudConflictBetweenAccounts = SavedProgressPrefabs.Popup<GUIWdCloudConflictBetweenUser>("wdCloudConflictBetweenUser", (w, go) =>
        {
            SavedProgressPrefabs.Button(go, "btnChooseLocal", w, "ChooseLocal");
            SavedProgressPrefabs.Button(go, "btnChooseCloud", w, "ChooseCloud");
        });
        // The no-internet popup belongs to ManagerTime, not to ManagerPlayerPrefs, and its label
        // text is set here.
        managers.AddComponent<ManagerTime>().pnNoInternet = SavedProgressPrefabs.Popup<ClosePopUp>("pnNoInternet", (w, go) =>
        {
            SavedProgressPrefabs.Child<UILabel>(go, "lbNoInternet").text = "No internet connection";
            SavedProgressPrefabs.Button(go, "btnClose", w, "CloseThisPopUp");
        });
        managers.AddComponent<CloudManager>();
        managers.AddComponent<ManagerSocial>();
        managers.AddComponent<AutoSave>();
    }

    /// <summary>
    /// The popups of the saved progress, as prefabs, with their buttons (the conflict's choices and
    /// accept, the override's confirmation and way back, the no-internet close, the sign-in retry and
    /// continue), and the cloud-state marker.
    /// </summary>
    static class SavedProgressPrefabs
    {
        /// <summary>The saving and pending-save markers, hidden until a cloud save tells.</summary>
        public static GUICloudState CloudState(GameObject parent)
        {
            GUICloudState state = Child<GUICloudState>(parent, "wdCloudState");
            state.wdCloud = Child<UIWidget>(state.gameObject, "wdCloud");
            state.spMustSave = Child<UISprite>(state.gameObject, "spMustSave");
            return state;
        }

        public static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            // Unlike CarsParts.Child, this keeps SetParent's default, so the child keeps its world
            // pose rather than its local one.
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        /// <summary>A child button of a popup, wired to the popup's handler.</summary>
        public static GameObject Button(GameObject popup, string name, MonoBehaviour window, string method) =>
            GameScenes.Button(Child<UIWidget>(popup, name).gameObject, window, method).gameObject;

        /// <summary>
        /// Returns the prefab's root object, not the window component. A null fill gives a window
        /// with no children.
        /// </summary>
        public static GameObject Popup<T>(string name, System.Action<T, GameObject> fill) where T : Component
        {
            return Engine.BuildPrefab(() =>
            {
                GameObject root = new GameObject(name);
                T window = root.AddComponent<T>();
                fill?.Invoke(window, root);
                return root;
            });
        }

        public static GameObject CloudConflict()
        {
            return Popup<GUIWdCloudConflict>("wdCloudConflict", (w, go) =>
            {
                // Both boards get the same child names; only their anchor objects, wdCurrent and
                // wdCloud, tell the local save from the cloud one.
                w.currentData = Board(go, "wdCurrent");
                w.cloudData = Board(go, "wdCloud");
                w.btnAccept = Child<UIWidget>(go, "btnAccept");
                GameScenes.Button(w.btnAccept.gameObject, w, "Accept");
                Button(go, "btnChooseLocal", w, "ChooseLocal");
                Button(go, "btnChooseCloud", w, "ChooseCloud");
            });
        }

        /// <summary>
        /// The anchor object carries no component. The board is a plain object that holds
        /// references to the six children made under it.
        /// </summary>
        static CloudBoard Board(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return new CloudBoard
            {
                lblDate = Child<UILabel>(go, "lbDate"),
                lblHour = Child<UILabel>(go, "lbHour"),
                lblHard = Child<UILabel>(go, "lbHard"),
                lblTimePlayed = Child<UILabel>(go, "lbTimePlayed"),
                lblDeviceName = Child<UILabel>(go, "lbDeviceName"),
                spSelected = Child<UISprite>(go, "spSelected")
            };
        }
    }
}
