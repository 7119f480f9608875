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
        ObscuredPrefs.SetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, true);
        ManagerPlayerPrefs prefs = managers.AddComponent<ManagerPlayerPrefs>();
        prefs.cloudController = managers.AddComponent<CloudPrefsAndroidController>();
        prefs.wdCloudConflict = SavedProgressPrefabs.CloudConflict();
        prefs.wdOverriteData = SavedProgressPrefabs.Popup<GUIWdOverrideCloudData>("wdOverrideCloudData", (w, go) =>
        {
            w.lblMessageInfo = SavedProgressPrefabs.Child<UILabel>(go, "lbMessage");
            w.lblButtonInfo = SavedProgressPrefabs.Child<UILabel>(go, "lbButton");
        });
        prefs.wdLoginCanceled = SavedProgressPrefabs.Popup<GUIWdLoginCanceled>("wdLoginCanceled", null);
        prefs.wdCloudConflictBetweenAccounts = SavedProgressPrefabs.Popup<GUIWdCloudConflictBetweenUser>("wdCloudConflictBetweenUser", null);
        managers.AddComponent<ManagerTime>().pnNoInternet = SavedProgressPrefabs.Popup<ClosePopUp>("pnNoInternet", (w, go) =>
            SavedProgressPrefabs.Child<UILabel>(go, "lbNoInternet").text = "No internet connection");
        managers.AddComponent<CloudManager>();
        managers.AddComponent<ManagerSocial>();
        managers.AddComponent<AutoSave>();
    }

    /// <summary>The popups of the saved progress, as prefabs, and the cloud-state marker.</summary>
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
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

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
                w.currentData = Board(go, "wdCurrent");
                w.cloudData = Board(go, "wdCloud");
                w.btnAccept = Child<UIWidget>(go, "btnAccept");
            });
        }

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
