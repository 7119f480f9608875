/*
 * Tests the additive scene stack of ManagerScenes. The constructor reaches the main menu and then
 * loads the scenes A, B and C in that order, so C is the newest. The tests then unload the newest
 * scene, unload by name and by an unknown name, and try a second main-scene load while one is
 * running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ManagerScenesTests : GameTest
{
    readonly ManagerScenes scenes;

    public ManagerScenesTests()
    {
        GameScenes.Start();
        // The wait is not asserted here.
        Engine.RunUntil(() => SceneManager.GetActiveScene().name == "1MainMenu", 10f);
        scenes = Singleton<ManagerScenes>.instance;
        foreach (string name in new[] { "A", "B", "C" })
        {
            scenes.LoadAditiveScene(new AditiveScene(name, AdvScene.NONE), false);
        }
        // One second lets all three additive loads finish.
        Engine.Run(1f);
    }

    static bool Loaded(string name) => SceneManager.GetSceneByName(name).isLoaded;

    [Fact]
    public void UnloadLastSceneAditiveUnloadsTheNewestOnly()
    {
        scenes.UnloadLastSceneAditive();
        Engine.Frames(3);

        Assert.False(Loaded("C"));
        Assert.True(Loaded("A") && Loaded("B"));
        Assert.Equal("B", scenes.GetLastAditiveScene().name);
    }

    [Fact]
    public void UnloadByNameKeepsTheOrderOfTheOthers()
    {
        scenes.UnloadSceneAditive("B");
        Engine.Frames(3);

        Assert.False(Loaded("B"));
        Assert.Equal("C", scenes.GetLastAditiveScene().name);
        scenes.UnloadLastSceneAditive();
        // Unloading by name leaves A and C in order, so once C is unloaded A is the newest.
        Assert.Equal("A", scenes.GetLastAditiveScene().name);
    }

    [Fact]
    public void UnloadByAnUnknownNameChangesNothing()
    {
        scenes.UnloadSceneAditive("X");
        Engine.Frames(3);

        Assert.True(Loaded("A") && Loaded("B") && Loaded("C"));
        Assert.Equal("C", scenes.GetLastAditiveScene().name);
    }

    [Fact]
    public void ASecondMainSceneLoadWhileOneIsLoadingIsIgnored()
    {
        SceneLoader loader = scenes.GetComponent<SceneLoader>();
        scenes.LoadMainScene(MainScene.GAME, false);
        // The second request is made only once the first load shows progress.
        Assert.True(Engine.RunUntil(() => loader.asyncProgress > 0f, 5f));

        scenes.LoadMainScene(MainScene.CAR_STORE, false);
        Engine.Run(2f);

        // The game scene stays active, and the store request is dropped.
        Assert.Equal("2Game", SceneManager.GetActiveScene().name);
        Assert.Equal(MainScene.GAME, scenes.GetCurrentMainScene());
    }
}
