/// <summary>
/// The main scenes, loaded one at a time by SceneLoader (names in SceneLoader.MainSceneToName).
/// </summary>
public enum MainScene
{
    RESET,
    PRE_START,
    START,
    MAIN_MENU,
    GAME,
    CAR_STORE,
    WORKSHOP
}
