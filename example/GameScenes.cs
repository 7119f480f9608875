using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: Unity's scene files are not part of this code, so what each scene
/// held is built here in code and registered by name. The managers that live through the whole game
/// sit on one object of the first scene, kept with DontDestroyOnLoad.
/// </summary>
public static partial class GameScenes
{
    // Each part of the game adds its managers to the first scene, and registers the scenes it has,
    // in a file of its own (GameScenes.<Part>.cs) through these.
    static partial void AddSavedProgress(GameObject managers);
    static partial void AddEconomy(GameObject managers);
    static partial void AddCars(GameObject managers);
    static partial void AddFreeDrive(GameObject managers);
    static partial void AddChallenges(GameObject managers);
    static partial void AddMissions(GameObject managers);
    static partial void AddRewards(GameObject managers);
    static partial void AddSettings(GameObject managers);

    public const string FirstScene = "0Start";

    /// <summary>The build settings: index 1 is the empty scene SceneLoader passes through.</summary>
    static readonly string[] BuildScenes = { FirstScene, "Empty", "00Reset", "1MainMenu", "2Game", "3CarStore", "4Workshop", "MapAditive" };

    public static void Register()
    {
        Engine.SetBuildScenes(BuildScenes);
        Engine.RegisterScene(FirstScene, BuildFirstScene);
        Engine.RegisterScene("LoadingScene", BuildLoadingScreen);
        Engine.RegisterScene("LoadingScene0Start", BuildLoadingScreen);
        Engine.RegisterScene("LoadingSceneReset", BuildLoadingScreen);
        Engine.RegisterScene("00Reset", () => new GameObject("Reset").AddComponent<AutoDestroySingleton>());
    }

    /// <summary>Registers the scenes and loads the first one, as the player does when the game starts.</summary>
    public static void Start()
    {
        Register();
        Engine.LoadFirstScene(FirstScene);
    }

    /// <summary>A button on that object whose onClick calls the target's method, as the inspector set it.</summary>
    public static UIButton Button(GameObject go, MonoBehaviour target, string method)
    {
        UIButton button = go.AddComponent<UIButton>();
        button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    static void BuildFirstScene()
    {
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<ManagerScenes>();
        managers.AddComponent<SceneLoader>();
        managers.AddComponent<BackButton>();
        AddSavedProgress(managers);
        AddEconomy(managers);
        AddCars(managers);
        AddFreeDrive(managers);
        AddChallenges(managers);
        AddMissions(managers);
        AddRewards(managers);
        AddSettings(managers);
        UnityEngine.Object.DontDestroyOnLoad(managers);
        BuildLoadingScreen();
        new GameObject("StartMainScene").AddComponent<StartMainScene>();
    }

    /// <summary>
    /// The loading screen: it outlives the scene loads it covers and goes away by itself once
    /// ManagerScenes says that loading has finished.
    /// </summary>
    static void BuildLoadingScreen()
    {
        GameObject loading = new GameObject("LoadingScene");
        GameObject canvas = new GameObject("LoadingCanvas");
        canvas.transform.SetParent(loading.transform);
        GameObject text = new GameObject("Loadingtext");
        text.transform.SetParent(canvas.transform);
        text.AddComponent<Text>();
        loading.AddComponent<LoadingScene>();
        UnityEngine.Object.DontDestroyOnLoad(loading);
    }
}
