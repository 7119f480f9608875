/*
 * Runs the game without Unity. It logs each scene load, starts GameScenes, and steps frames until
 * the main menu is active with no loading screen, or a 30 limit passes. It returns 0 on success
 * and 1 otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Starts the game without Unity: builds the first scene, runs the frame loop, prints the log.</summary>
public static class Program
{
    public static int Main()
    {
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[host] scene loaded: " + scene.name + " (" + mode + ")");
        GameScenes.Start();
        // The scene name alone is not enough, because the loading screen outlives the load it
        // covers.
        bool started = Engine.RunUntil(() =>
            SceneManager.GetActiveScene().name == "1MainMenu" && UnityEngine.Object.FindObjectOfType<LoadingScene>() == null, 30f);
        ManagerScenes scenes = Singleton<ManagerScenes>.instance;
        Console.WriteLine("[host] current main scene: " + scenes.GetCurrentMainScene());
        Console.WriteLine("[host] loading screen present: " + (UnityEngine.Object.FindObjectOfType<LoadingScene>() != null));
        return started ? 0 : 1;
    }
}
