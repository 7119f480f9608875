using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// What the settings, audio and photo tests need beyond GameScenes: the start and a restart of the
/// game on the same saved data, and the settings panel.
/// </summary>
public static class SettingsScenes
{
    public static void StartGame()
    {
        GameScenes.Start();
        Engine.RunUntil(() => SceneManager.GetActiveScene().name == "1MainMenu" && UnityEngine.Object.FindObjectOfType<LoadingScene>() == null, 10f);
    }

    /// <summary>Quits and starts the game again on a device set by device; the saved data stays.</summary>
    public static void Restart(Action device = null)
    {
        Engine.Reset(typeof(ManagerScenes).Assembly, typeof(GameScenes).Assembly);
        device?.Invoke();
        StartGame();
    }

    public static ManagerPlayerSettigns Settings => Singleton<ManagerPlayerSettigns>.instance;

    public static float MixerDb(string parameter)
    {
        AudioMixer mixer = Singleton<ManagerAudio>.instance.masterMixer;
        mixer.GetFloat(parameter, out float value);
        return value;
    }

    /// <summary>The path of the main menu top bar's settings panel, that its settings button opens.</summary>
    public const string SettingsPanel = "UIRootMainMenu/PersistentElements/wdTopBar/pnSettings/";

    /// <summary>Taps the main menu top bar's settings button, that opens (or closes) its settings panel.</summary>
    public static void OpenSettings()
    {
        GameObject.Find("UIRootMainMenu/PersistentElements/wdTopBar/wdSettings").SendMessage("OnClick");
        Engine.Frame();
    }

    /// <summary>The volume slider of a row of the settings panel, that the player drags.</summary>
    public static UISlider Slider(string row) => GameObject.Find(SettingsPanel + row + "/slVolume").GetComponent<UISlider>();

    /// <summary>A child object holding T.</summary>
    public static T Child<T>(Component parent, string name = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>The game up to the main menu, then the garage's drive button, until the car is in the city.</summary>
    public static void Drive()
    {
        StartGame();
        GameObject.Find("btnGarage").SendMessage("OnClick");
        GameObject.Find("wdDriveButton").SendMessage("OnClick");
        Engine.RunUntil(() => SceneManager.GetActiveScene().name == "2Game" && UnityEngine.Object.FindObjectOfType<LoadingScene>() == null
            && Singleton<ManagerCarLoader>.instance.selectedCarStatus != null, 10f);
        Engine.Frames(3);
    }
}
