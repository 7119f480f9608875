using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene loader.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// The name of the _scene_0_ reset.
    /// </summary>
    private const string SCENE_NAME_0_RESET = "00Reset";

    /// <summary>
    /// The name of the _scene_0_ pre start.
    /// </summary>
    private const string SCENE_NAME_0_PRESTART = "0PreStart";

    /// <summary>
    /// The name of the _scene_1_ start.
    /// </summary>
    private const string SCENE_NAME_1_START = "0Start";

    /// <summary>
    /// The name of the _scene_2_ main menu.
    /// </summary>
    private const string SCENE_NAME_2_MAIN_MENU = "1MainMenu";

    /// <summary>
    /// The name of the _scene_3_ game.
    /// </summary>
    private const string SCENE_NAME_3_GAME = "2Game";

    /// <summary>
    /// The name of the scene 5 car store.
    /// </summary>
    private const string SCENE_NAME_5_CAR_STORE = "3CarStore";

    /// <summary>
    /// The name of the scene 6 workshop.
    /// </summary>
    private const string SCENE_NAME_6_WORKSHOP = "4Workshop";

    /// <summary>
    /// The SCENE_NAME_7_CREDIT_STORE.
    /// </summary>
    private const string SCENE_NAME_7_CREDIT_STORE = "5CreditStore";

    /// <summary>
    /// The name of the additive map scene.
    /// </summary>
    private const string SCENE_MAP = "MapAditive";

    /// <summary>
    /// The name of the loading scene.
    /// </summary>
    private const string SCENE_NAME_LOADING = "LoadingScene";

    /// <summary>
    /// The name of the loading scene used for the start scene.
    /// </summary>
    private const string SCENE_NAME_LOADING_0_START = "LoadingScene0Start";

    /// <summary>
    /// The name of the loading scene used for the reset scene.
    /// </summary>
    private const string SCENE_NAME_LOADING_RESET = "LoadingSceneReset";

    /// <summary>
    /// The scene loaded callback.
    /// </summary>
    private static SceneLoadedCallback onMainSceneLoaded;

    /// <summary>
    /// The progreso acumulado DEB.
    /// </summary>
    private float progresoAcumuladoDEBUG = 0f;

    /// <summary>
    /// The async operation.
    /// </summary>
    private AsyncOperation asyncOperation;

    /// <summary>
    /// True from the start of a main scene load until its async operation is assigned.
    /// </summary>
    private bool mainSceneLoadStarting;

    /// <summary>
    /// The async progress.
    /// </summary>
    public float asyncProgress = 0f;

    /// <summary>
    /// Gets or sets the current main scene.
    /// </summary>
    /// <value>The current main scene.</value>
    public MainScene currentMainScene { get; set; }

    /// <summary>
    /// Gets or sets the current additive scene.
    /// </summary>
    /// <value>The current additive scene.</value>
    public AdvScene currentAditiveScene { get; set; }

    /// <summary>
    /// The use empty load.
    /// </summary>
    public bool UseEmptyLoad = true;

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    private void OnEnable()
    {
        ManagerScenes.OnFinishedLoading += OnFinishedLoading;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    private void OnDisable()
    {
        ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
    }

    /// <summary>
    /// Occurs when on main scene loaded.
    /// </summary>
    public static event SceneLoadedCallback OnMainSceneLoaded
    {
        // Lock-free add: retries the compare-exchange until no other thread has swapped the
        // delegate between the read and the write, so a concurrent subscription is never lost.
        add
        {
            SceneLoadedCallback sceneLoadedCallback;
            SceneLoadedCallback current = onMainSceneLoaded;
            do
            {
                sceneLoadedCallback = current;
                current = System.Threading.Interlocked.CompareExchange<SceneLoadedCallback>(ref onMainSceneLoaded, (SceneLoadedCallback)System.Delegate.Combine(sceneLoadedCallback, value), current);
            }
            while (current != sceneLoadedCallback);
        }
        // Same retry loop as add, using Delegate.Remove; removing a handler that was never added
        // leaves the delegate unchanged.
        remove
        {
            SceneLoadedCallback sceneLoadedCallback;
            SceneLoadedCallback current = onMainSceneLoaded;
            do
            {
                sceneLoadedCallback = current;
                current = System.Threading.Interlocked.CompareExchange<SceneLoadedCallback>(ref onMainSceneLoaded, (SceneLoadedCallback)System.Delegate.Remove(sceneLoadedCallback, value), current);
            }
            while (current != sceneLoadedCallback);
        }
    }

    /// <summary>
    /// Loads the main scene.
    /// </summary>
    /// <param name="mainScene">Main scene.</param>
    public void LoadMainScene(MainScene mainScene)
    {
        // Ignored while a main scene is still loading, so a second request during a load is
        // dropped rather than queued.
        if (IsLoadingMainScene() == false)
        {
            currentMainScene = mainScene;
            // This overload always shows the loading overlay.
            StartCoroutine(IELoadMainScene(mainScene, true));
        }
    }

    /// <summary>
    /// Loads the main scene.
    /// </summary>
    /// <param name="mainScene">Main scene.</param>
    public void LoadMainScene(MainScene mainScene, bool requireAditive)
    {
        if (IsLoadingMainScene() == false)
        {
            currentMainScene = mainScene;
            StartCoroutine(IELoadMainScene(mainScene, requireAditive));
        }
    }

    /// <summary>
    /// Gets the name of the loading scene.
    /// </summary>
    /// <returns>The loading scene name.</returns>
    /// <param name="mainScene">Main scene.</param>
    private string GetLoadingSceneName(MainScene mainScene)
    {
        // START and RESET have their own loading scenes; every other main scene shares the default
        // one.
        string sceneName = SCENE_NAME_LOADING;
        switch (mainScene)
        {
            case MainScene.START:

                sceneName = SCENE_NAME_LOADING_0_START;
                break;

            case MainScene.RESET:

                sceneName = SCENE_NAME_LOADING_RESET;
                break;

            default:

                sceneName = SCENE_NAME_LOADING;
                break;
        }
        return sceneName;
    }

    /// <summary>
    /// IE load main scene.
    /// </summary>
    /// <returns>The load main scene.</returns>
    /// <param name="mainScene">Main scene.</param>
    private IEnumerator IELoadMainScene(MainScene mainScene, bool requireAditive)
	{
        mainSceneLoadStarting = true;
        // Passing through build index 1 first unloads the current scene with Single mode before
        // the target loads; START skips this because it is loaded additively.
        if (UseEmptyLoad && mainScene != MainScene.START)
        {
            AsyncOperation emptyAsync = SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
            //Comprobamos si ha finalizado la carga de la scena.
            while (emptyAsync.isDone == false)
            {
                yield return CoroutineUtil.WaitForUnscaledSeconds(0.01f);
            }
        }

        // Loaded additively so the overlay draws over whatever scene is active.
        if (requireAditive)
        {
            //Cargamos la escena de carga de este modo cargara encima de todo.
            SceneManager.LoadScene(GetLoadingSceneName(mainScene), LoadSceneMode.Additive);
        }

        //Nos esperamos unso segundos para que se vea la animacion de carga
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(1f));

        //Cargamos la scena.
        mainSceneLoadStarting = false;
        asyncOperation = SceneManager.LoadSceneAsync(MainSceneToName(mainScene), mainScene != MainScene.START ? LoadSceneMode.Single : LoadSceneMode.Additive);
        // Awaited so the caller's coroutine ends only after the loaded callback has fired.
        yield return StartCoroutine(CheckLoadSceneProgress(mainScene));
    }
    
    /// <summary>
    /// Checks the load scene progress.
    /// </summary>
    /// <returns>The load scene progress.</returns>
    /// <param name="mainScene">Main scene.</param>
    private IEnumerator CheckLoadSceneProgress(MainScene mainScene)
    {
        //Hasta que no termine la carga no porcedemos a eliminar la scena de carga.
        while (IsLoadingMainScene())
        {
            // Unity reports at most 0.9 while activation is pending, so 0.9 is treated as loaded
            // rather than waiting for 1.
            asyncProgress = Mathf.Clamp(asyncOperation.progress, 0f, 0.9f);

            if (asyncProgress >= 0.9f)
            {
                break;
            }

            // Accumulated only for inspection; nothing reads this total.
            progresoAcumuladoDEBUG += asyncProgress;

            yield return CoroutineUtil.WaitForUnscaledSeconds(0.01f);
        }
        progresoAcumuladoDEBUG += asyncProgress;
        
        // Reset so the next load starts its progress from 0.
        asyncProgress = 0f;

        // Fires once per load, after progress reaches 0.9 or the operation finishes.
        if (onMainSceneLoaded != null)
        {
            onMainSceneLoaded(mainScene);
        }
    }

    /// <summary>
    /// Checks if is loading the main scene.
    /// </summary>
    /// <returns>True is loading the main scene.</returns>
    private bool IsLoadingMainScene()
    {
        // A load waiting for its operation counts as loading.
        bool returnValue = mainSceneLoadStarting;

        // Null before the first load, which counts as not loading.
        if (asyncOperation != null && returnValue == false)
        {
            returnValue = asyncOperation.isDone == false;
        }
        
        return returnValue;
    }

    /// <summary>
    /// Loads the additive scene.
    /// </summary>
    /// <param name="scene">Scene.</param>
    public void LoadAdditiveScene(AditiveScene scene, bool requireAditive)
    {
        // Wraps a single scene so both overloads share one loading path.
        LoadAdditiveScene(new AditiveScene[] { scene }, requireAditive);
    }

    /// <summary>
    /// Loads the additive scene.
    /// </summary>
    /// <param name="scenes">Scenes.</param>
    public void LoadAdditiveScene(AditiveScene[] scenes, bool requireAditive)
    {
        // No in-progress guard here, unlike main scenes; every call starts another load.
        StartCoroutine(IELoadAditiveScene(scenes, requireAditive));
    }

    /// <summary>
    /// IEs the load aditive scene.
    /// </summary>
    /// <returns>The load aditive scene.</returns>
    /// <param name="scenes">Scenes.</param>
    private IEnumerator IELoadAditiveScene(AditiveScene[] scenes, bool requireAditive)
    {
        // Unlike the main path, this always uses the default loading scene.
        if (requireAditive)
        {
            //Cargamos la escena de carga de este modo cargara encima de todo.
            SceneManager.LoadScene(SCENE_NAME_LOADING, LoadSceneMode.Additive);
        }

        //Nos esperamos almeno 0,3 segundos para que se pinte la escena de carga.
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.3f));

        //Cargamos cada escena.
        foreach (AditiveScene scene in scenes)
        {
            // With several scenes this ends holding the type of the last one in the array.
            currentAditiveScene = scene.sceneType;
            // All loads are started before any is awaited, so they run concurrently.
            scene.asyncOperation = SceneManager.LoadSceneAsync(scene.name, LoadSceneMode.Additive);
        }
        
        //Comprobamos como va el progreso de todas las escenas.
        yield return StartCoroutine(CheckLoadSceneAdditiveProgress(scenes));
    }

    /// <summary>
    /// Unloads the additive scene.
    /// </summary>
    /// <param name="aditiveScene">Aditive scene.</param>
    public void UnloadAdditiveScene(AditiveScene aditiveScene)
    {
        // Cleared at once, before the unload finishes.
        currentAditiveScene = AdvScene.NONE;
        SceneManager.UnloadSceneAsync(aditiveScene.name);
    }

    /// <summary>
    /// Checks the load scene additive progress.
    /// </summary>
    /// <returns>The load scene additive progress.</returns>
    /// <param name="scenes">Scenes.</param>
    private IEnumerator CheckLoadSceneAdditiveProgress(AditiveScene[] scenes)
    {
        //Hasta que todas las escenas no se hayan cargado no porcederemos a continuar con el juego.
        while (IsLoadingAditiveScene(scenes))
        {
			
			// Progress from operation.progress never reaches 2, so this break does not trigger in
			// practice.
			for (int i = 0; i < scenes.Length; ++i)
			{
				if (scenes [i].asyncProgress >= 2f)
				{
					break;
				}

				scenes [i].asyncProgress = scenes [i].asyncOperation.progress;
			}

			// Polls once per frame, unlike the main loader's unscaled delay.
			yield return null;
        }    

		// Final progress snapshot after the wait loop ends.
		for (int i = 0; i < scenes.Length; ++i)
		{
			scenes [i].asyncProgress = scenes [i].asyncOperation.progress;
		}

        Debug.Log(string.Empty);
    }

    /// <summary>
    /// Checks if the additive scenes are still loading.
    /// </summary>
    /// <returns>True while any additive scene is still loading.</returns>
    private bool IsLoadingAditiveScene(AditiveScene[] scenes)
    {
        // An empty array returns false, so the wait loop ends at once.
        bool returnValue = false;

        foreach (AditiveScene scene in scenes)
        {
            // A scene whose load was never started counts as finished.
            returnValue = scene.asyncOperation != null;

            if (returnValue)
            {
                returnValue = scene.asyncOperation.isDone == false;
            }

            // Returns true as soon as any one scene is still loading, so the wait ends when the
            // last scene is done, not the first.
            if (returnValue)
            {
                //Si una aún no ha terminado retornaremos true;
                return true;
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Ons the finished loading.
    /// </summary>
    private void OnFinishedLoading()
    {
        Logger.Log("HE TERMINADO DE CARGAR!!!!", Color.blue);
    }

    /// <summary>
    /// Mains the scene to name.
    /// </summary>
    /// <returns>The scene to name.</returns>
    /// <param name="mainScene">Main scene.</param>
    public static string MainSceneToName(MainScene mainScene)
    {
        string sceneName = string.Empty;

        switch (mainScene)
        {
            case MainScene.RESET:

                sceneName = SCENE_NAME_0_RESET;
                break;

            case MainScene.PRE_START:

                sceneName = SCENE_NAME_0_PRESTART;
                break;

            case MainScene.START:

                sceneName = SCENE_NAME_1_START;
                break;

            case MainScene.MAIN_MENU:

                sceneName = SCENE_NAME_2_MAIN_MENU;
                break;

            case MainScene.GAME:

                sceneName = SCENE_NAME_3_GAME;
                break;

            case MainScene.CAR_STORE:

                sceneName = SCENE_NAME_5_CAR_STORE;
                break;

            case MainScene.WORKSHOP:

                sceneName = SCENE_NAME_6_WORKSHOP;
                break;

            default:

                // Not a real scene name; loading it fails in SceneManager.
                sceneName = "Unknown scene";
                break;
        }

        return sceneName;
    }

    /// <summary>
    /// Converts the additive scene to its name.
    /// </summary>
    /// <returns>The scene to name.</returns>
    /// <param name="advScene">Adv scene.</param>
    public static string AditiveSceneToName(AdvScene advScene)
    {
        string sceneName = string.Empty;

        switch (advScene)
        {
            case AdvScene.MAP:

                sceneName = SCENE_MAP;
                break;

            default:

                // Only MAP has a name; other values yield this placeholder.
                sceneName = "Unknown scene";
                break;
        }

        return sceneName;
    }

    /// <summary>
    /// Scenes the loaded callback.
    /// </summary>
    /// <param name="sceneLoaded">Scene loaded.</param>
    public delegate void SceneLoadedCallback(MainScene sceneLoaded);
}
