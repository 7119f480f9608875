/*
 * Checks that starting the game goes through a loading screen to the main menu, and that a reset
 * request comes back to the main menu even with time stopped. Each test starts the scenes, then
 * steps the engine until a condition holds or its limit runs out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    /// <summary>
    /// The menu only counts as shown once no LoadingScene object is left, not just when the scene
    /// name matches.
    /// </summary>
    static bool MainMenuShown() =>
        SceneManager.GetActiveScene().name == "1MainMenu" && Object.FindObjectOfType<LoadingScene>() == null;

    [Fact]
    public void StartShowsTheLoadingScreenThenTheMainMenu()
    {
        GameScenes.Start();
        Engine.Frame();
        Assert.NotNull(Object.FindObjectOfType<LoadingScene>());

        Assert.True(Engine.RunUntil(MainMenuShown, 10f));
        Assert.Equal(MainScene.MAIN_MENU, Singleton<ManagerScenes>.instance.GetCurrentMainScene());
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
    }

    [Fact]
    public void ResetSceneGoesBackToTheMainMenuEvenWithTimeStopped()
    {
        GameScenes.Start();
        Assert.True(Engine.RunUntil(MainMenuShown, 10f));

        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.RESET, true);
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<AutoDestroySingleton>() != null, 5f));
        // Stopping time after the reset has begun checks that the return to the menu does not
        // depend on time passing.
        Time.timeScale = 0f;

        Assert.True(Engine.RunUntil(MainMenuShown, 5f));
        Assert.Equal(MainScene.MAIN_MENU, Singleton<ManagerScenes>.instance.GetCurrentMainScene());
    }
}
