using UnityEngine;

/// <summary>
/// Saves the progress whenever a loading screen that asks for it appears: the managers save their
/// state on OnAutosaveSignal, then ManagerPlayerPrefs saves and writes the cloud copy.
/// </summary>
public class AutoSave : MonoBehaviour
{
    public delegate void AutosaveSignal();

    public static event AutosaveSignal OnAutosaveSignal;

    void OnEnable()
    {
        LoadingScene.OnLoadingScene += OnLoadingScene;
    }

    void OnDisable()
    {
        LoadingScene.OnLoadingScene -= OnLoadingScene;
    }

    void OnLoadingScene(bool mustLaunchAutoSave)
    {
        if (!mustLaunchAutoSave)
        {
            return;
        }
        if (OnAutosaveSignal != null)
        {
            OnAutosaveSignal();
        }
        Singleton<ManagerPlayerPrefs>.instance.Save();
        Singleton<ManagerPlayerPrefs>.instance.cloudController.SaveCloud();
    }
}
