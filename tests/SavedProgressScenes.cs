using UnityEngine;

/// <summary>
/// What the saved-progress tests need beyond the first scene: a UI root that the cloud popups open
/// under, and the cloud and leaderboard rows of the settings panel.
/// </summary>
static class SavedProgressScenes
{
    /// <summary>
    /// The NGUI camera of the first UI root (the main menu's), that the cloud popups open under;
    /// a root is made when the scene has none.
    /// </summary>
    public static GameObject PopupCamera()
    {
        if (UIRoot.list.Count == 0)
        {
            new GameObject("UI Root").AddComponent<UIRoot>().gameObject.AddComponent<UIRootController>();
        }
        Transform root = UIRoot.list[0].transform;
        if (root.GetComponentInChildren<UICamera>() == null)
        {
            Transform camera = root.Find("Camera") ?? Child(root.gameObject, "Camera").transform;
            camera.gameObject.AddComponent<UICamera>();
        }
        return root.GetComponentInChildren<UICamera>().gameObject;
    }

    /// <summary>The settings rows: the cloud row switches the leaderboards row on and off.</summary>
    public static GUIWdPlayerSettingsCloudSystem BuildSettingsRows(out GUIWdPlayerSettingsLeaderboards leaderboards)
    {
        if (Singleton<GUIUtils>.instance == null)
        {
            new GameObject("GUIUtils").AddComponent<GUIUtils>();
        }
        GameObject panel = new GameObject("pnSettings");
        panel.SetActive(false);
        GameObject board = Child(panel, "wdLeaderboards");
        Toggle(board);
        leaderboards = board.AddComponent<GUIWdPlayerSettingsLeaderboards>();
        leaderboards.spBakcground = Child(board, "spBackground").AddComponent<UISprite>();
        leaderboards.spBakcgroundBorde = Child(board, "spBorder").AddComponent<UISprite>();
        GameObject cloud = Child(panel, "wdCloudSystem");
        Toggle(cloud);
        GUIWdPlayerSettingsCloudSystem row = cloud.AddComponent<GUIWdPlayerSettingsCloudSystem>();
        row.lbText = Child(cloud, "lbText").AddComponent<UILabel>();
        row.guiWdPlayerSettingsLeaderboards = board.GetComponent<GUIWdToogleState>();
        panel.SetActive(true);
        return row;
    }

    static void Toggle(GameObject row)
    {
        GUIWdToogleState state = row.AddComponent<GUIWdToogleState>();
        state.wdOn = Child(row, "wdOn");
        state.wdOff = Child(row, "wdOff");
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }
}
