using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class AditiveScene
{
    public string name;
    public AsyncOperation asyncOperation;
    [HideInInspector]
    public float asyncProgress;
    [HideInInspector]
    public AdvScene sceneType;
    public AditiveScene(string name, AdvScene sceneType)
    {
        this.name = name;
        this.sceneType = sceneType;
    }

    public AditiveScene(AdvScene scene)
    {
        this.name = SceneLoader.AditiveSceneToName(scene);
        this.sceneType = scene;
    }
}

/// <summary>
/// Tracks overlay scenes in a stack so they can be unloaded newest first or by name. SceneLoader
/// does the actual loading.
/// </summary>
public class ManagerScenes : Singleton<ManagerScenes>
{

    public enum SceneType { MAIN_SCENE, CHALLENGE };
    // Scene to play when an aditive scene finishes to load
    Stack<AditiveScene> aditiveSceneList = new Stack<AditiveScene>();
    // then the aditive scene will be the first element of the stack.
    public POIsMap poisMap;
    SceneLoader sceneLoader;

    [HideInInspector]
    public bool mapOpen;
    [HideInInspector]
    public bool mapFromRadar;

    #region Callbacks definitions
    // Delegate for ours finished loading callback
    public delegate void FinishedLoadingCallback();
    public delegate void FinishedLoadingAditiveCallback();
    public delegate void FinishedLoadingChallengeCallback(Challenge challenge);
    public delegate void CarFinishedLoadingCallback();

    // This event queues the callbacks to do when the aditive scene has finished to load
    private static FinishedLoadingCallback ourCallbackQueue;
    /// <summary>
    /// The queues are static, so handlers stay registered across instances until they unsubscribe
    /// themselves.
    /// </summary>
    private static FinishedLoadingAditiveCallback ourCallbackQueueAditive;
    private static FinishedLoadingChallengeCallback ourCallbackQueueChallenge;
    private CarFinishedLoadingCallback mOnCarFinishedLoading;

    public static event FinishedLoadingCallback OnFinishedLoading
    {
        // This is a function that other scripts add themselves onto or remove themselves from
        add 
        {
            // Lock-free add. CompareExchange only swaps if the queue is still the value read. If
            // another thread changed it in between, the returned value differs and the loop
            // retries with that fresh value.
            FinishedLoadingCallback previousHandlers = ourCallbackQueue;
            FinishedLoadingCallback newHandlers;
            do 
            {
                newHandlers = previousHandlers;
                previousHandlers = System.Threading.Interlocked.CompareExchange 
                    (ref ourCallbackQueue, newHandlers + value, previousHandlers); 
            } while (newHandlers != previousHandlers); // This is atomic, so we never need to worry about being interrupted
            // If, between creating the variable and doing the atomic compare and exchange, another thread called add we repeat the process until we manage to succeed
        }  
        remove // exactly the same except that + becomes -
        { 
            FinishedLoadingCallback oldHandlers = ourCallbackQueue;
            FinishedLoadingCallback newHandlers;
            do 
            {
                newHandlers = oldHandlers;
                oldHandlers = System.Threading.Interlocked.CompareExchange
                    (ref ourCallbackQueue, newHandlers - value, oldHandlers); 
            } while (newHandlers != oldHandlers);
        }
    }

    public static event FinishedLoadingAditiveCallback OnFinishedLoadingAditive
    {
        // This is a function that other scripts add themselves onto or remove themselves from
        add 
        {
            FinishedLoadingAditiveCallback previousHandlers = ourCallbackQueueAditive;
            FinishedLoadingAditiveCallback newHandlers;
            do 
            {
                newHandlers = previousHandlers;
                previousHandlers = System.Threading.Interlocked.CompareExchange 
                    (ref ourCallbackQueueAditive, newHandlers + value, previousHandlers); 
            } while (newHandlers != previousHandlers); // This is atomic, so we never need to worry about being interrupted
            // If, between creating the variable and doing the atomic compare and exchange, another thread called add we repeat the process until we manage to succeed
        }  
        remove // exactly the same except that + becomes -
        { 
            FinishedLoadingAditiveCallback oldHandlers = ourCallbackQueueAditive;
            FinishedLoadingAditiveCallback newHandlers;
            do 
            {
                newHandlers = oldHandlers;
                oldHandlers = System.Threading.Interlocked.CompareExchange
                    (ref ourCallbackQueueAditive, newHandlers - value, oldHandlers);
            } while (newHandlers != oldHandlers);
        }
    }

    public static event FinishedLoadingChallengeCallback OnFinishedLoadingChallenge
    {
        // This is a function that other scripts add themselves onto or remove themselves from
        add
        {
            FinishedLoadingChallengeCallback previousHandlers = ourCallbackQueueChallenge;
            FinishedLoadingChallengeCallback newHandlers;
            do
            {
                newHandlers = previousHandlers;
                previousHandlers = System.Threading.Interlocked.CompareExchange
                    (ref ourCallbackQueueChallenge, newHandlers + value, previousHandlers);
            } while (newHandlers != previousHandlers); // This is atomic, so we never need to worry about being interrupted
                                                       // If, between creating the variable and doing the atomic compare and exchange, another thread called add we repeat the process until we manage to succeed
        }
        remove // exactly the same except that + becomes -
        {
            FinishedLoadingChallengeCallback oldHandlers = ourCallbackQueueChallenge;
            FinishedLoadingChallengeCallback newHandlers;
            do
            {
                newHandlers = oldHandlers;
                oldHandlers = System.Threading.Interlocked.CompareExchange
                    (ref ourCallbackQueueChallenge, newHandlers - value, oldHandlers);
            } while (newHandlers != oldHandlers);
        }
    }

    /// <summary>
    /// Unlike the three events above, this one belongs to the instance, so its handlers go away
    /// with this manager.
    /// </summary>
    public event CarFinishedLoadingCallback OnCarFinishedLoading {
        add {
            CarFinishedLoadingCallback previousHandlers = mOnCarFinishedLoading;
            CarFinishedLoadingCallback newHandlers;
            do {
                newHandlers = previousHandlers;
                previousHandlers = System.Threading.Interlocked.CompareExchange 
                    (ref mOnCarFinishedLoading, newHandlers + value, previousHandlers); 
            } while (newHandlers != previousHandlers); // This is atomic, so we never need to worry about being interrupted
            // If, between creating the variable and doing the atomic compare and exchange, another thread called add we repeat the process until we manage to succeed
        }  
        remove {
            CarFinishedLoadingCallback oldHandlers = mOnCarFinishedLoading;
            CarFinishedLoadingCallback newHandlers;
            do {
                newHandlers = oldHandlers;
                oldHandlers = System.Threading.Interlocked.CompareExchange
                    (ref mOnCarFinishedLoading, newHandlers - value, oldHandlers);
            } while (newHandlers != oldHandlers);
        }
    }
    #endregion

    public bool goToCarDetails {
        get;
        set;
    }

    public bool goToTierView {
        get;
        set;
    }

    public int idCarToShow {
        get;
        set;
    }

    public bool goToChallenge {
        get;
        set;
    }

    public ChallengeInfo challengeInfo {
        get;
        set;
    }

    /// <summary>
    /// SceneLoader must sit on the same GameObject, or later load calls fail on a null sceneLoader.
    /// </summary>
    void OnEnable() {
        sceneLoader = GetComponent<SceneLoader>();
        SceneLoader.OnMainSceneLoaded += OnMainSceneLoaded;
    }

    void OnDisable() {
        SceneLoader.OnMainSceneLoaded -= OnMainSceneLoaded;
    }

    /// <summary>
    /// Call this once a shortcut has been used, or the next main menu load will repeat the jump.
    /// </summary>
    public void ClearShortcuts()
    {
        goToCarDetails = false;
        goToTierView = false;
        idCarToShow = -1;
        goToChallenge = false;
        challengeInfo = null;
    }

    public void SubscribeToOnMainSceneLoaded(SceneLoader.SceneLoadedCallback callback) {
        SceneLoader.OnMainSceneLoaded += callback;
    }

    public void UnsubscribeToOnMainSceneLoaded(SceneLoader.SceneLoadedCallback callback) {
        SceneLoader.OnMainSceneLoaded -= callback;
    }

    public void LoadMainScene(MainScene mainScene, bool requireAditive = true) {		
        sceneLoader.LoadMainScene(mainScene, requireAditive);
    }

    /// <summary>
    /// The scene is pushed as soon as the load is requested, not when it finishes. So it can be
    /// unloaded or peeked while still loading.
    /// </summary>
    public void LoadAditiveScene(AditiveScene aditiveScene, bool requireAditive = true) {
        sceneLoader.LoadAdditiveScene(aditiveScene, requireAditive);
        // When it is loaded add it to the list.
        aditiveSceneList.Push(aditiveScene);
    }

    /// <summary>
    /// Scenes loaded through this overload are never pushed, so UnloadLastSceneAditive and the
    /// unload-by-name methods cannot reach them.
    /// </summary>
    public void LoadAditiveScene(AditiveScene[] aditiveScene)
    {
        sceneLoader.LoadAdditiveScene(aditiveScene, true);
    }

    /// <summary>
    /// Does nothing on an empty stack. Only the newest pushed scene is unloaded.
    /// </summary>
    public void UnloadLastSceneAditive() {
        // we get the last scene and remove it from the stack
        if (aditiveSceneList.Count > 0) {
            AditiveScene lastScene = aditiveSceneList.Pop();
            sceneLoader.UnloadAdditiveScene(lastScene);
        }
    }

    /// <summary>
    /// Pops from the top until a name matches and unloads only that first match. The popped
    /// non-matching scenes go back in reverse, so their order is kept. For example, with top A, B,
    /// C, unloading B pops A and B and pushes A back, which leaves A, C. If no name matches, every
    /// scene is restored and nothing is unloaded.
    /// </summary>
    public void UnloadSceneAditive(string nameAditive) {
        if (aditiveSceneList.Count > 0) {
            // I have to iterate the list finding the scene that match the name
            List<AditiveScene> tmpList = new List<AditiveScene>();
            int i = 0, iMax = aditiveSceneList.Count;
            while (i < iMax) {
                AditiveScene tmpScene = aditiveSceneList.Pop();
                if (tmpScene.name == nameAditive) {
                    sceneLoader.UnloadAdditiveScene(tmpScene);
                    break; // exit the while
                }
                tmpList.Add(tmpScene);
                i++;
            }
            // Reinsertar
            for (i = tmpList.Count - 1; i >= 0; i--) {
                aditiveSceneList.Push(tmpList[i]);
            }
        }
    }

    /// <summary>
    /// Same search as the string overload, matching on escene.name only, so another instance with
    /// the same name is the one unloaded.
    /// </summary>
    public void UnloadSceneAditive(AditiveScene escene) {
        if (aditiveSceneList.Count > 0) {
            List<AditiveScene> tmpList = new List<AditiveScene>();
            int i = 0, iMax = aditiveSceneList.Count;
            while (i < iMax) {
                AditiveScene tmpScene = aditiveSceneList.Pop();
                if (tmpScene.name == escene.name) {
                    sceneLoader.UnloadAdditiveScene(tmpScene);
                    break; // exit the while
                }
                tmpList.Add(tmpScene);
                i++;
            }
            // Reinsertar
            for (i = tmpList.Count - 1; i >= 0; i--) {
                aditiveSceneList.Push(tmpList[i]);
            }
        }
    }

    public MainScene GetCurrentMainScene() {
        return sceneLoader.currentMainScene;
    }

    public AdvScene GetCurrentAditiveScene() {
        return sceneLoader.currentAditiveScene;
    }

    /// <summary>
    /// Handlers run in subscription order on the caller's thread. If nobody subscribed, this does
    /// nothing.
    /// </summary>
    public void LaunchOnFinishedLoading() {
        if (ourCallbackQueue != null) {
            ourCallbackQueue();
        }
    }

    public void LaunchOnFinishedLoadingAditive() {
        if (ourCallbackQueueAditive != null)
            ourCallbackQueueAditive();
    }

    public void LaunchOnFinishedLoadingChallenge(Challenge challenge) {
        if (ourCallbackQueueChallenge != null)
            ourCallbackQueueChallenge(challenge);
    }

    public void LaunchOnCarFinishedLoading() {
        if (mOnCarFinishedLoading != null)
            mOnCarFinishedLoading();
    }

    /// <summary>
    /// Returns null when no overlay is tracked, so callers must check the result.
    /// </summary>
    public AditiveScene GetLastAditiveScene() {
        AditiveScene aditiveScene = null;
        if (aditiveSceneList.Count > 0) {
            aditiveScene = aditiveSceneList.Peek();
        }
        return aditiveScene;
    }
		
    public void OnMainSceneLoaded(MainScene mainScene) {
        LaunchOnFinishedLoading();
    }
    /**
	 * Pantalla de Loading en escenas aditivas del mapa
	 */
    public void LoadMap() {
        Debug.Log("ManagerScenes.LoadMap");
        // Pushed onto the stack, so UnloadLastSceneAditive or UnloadSceneAditive by name closes
        // the map.
        LoadAditiveScene(new AditiveScene(AdvScene.MAP), true);

        //YAD插屏广告
        YAdsController.ShowInsert(2, "任务界面、地图界面 10%弹出");
        YAdsController.ShowFullVideo(3, "任务界面、地图界面、商店界面弹出全屏视频 默认概率50%弹出");
    }

    /// <summary>
    /// The flags are set before the load starts so the main menu can read them when it loads.
    /// </summary>
    public void GoToGarage(CarInfo carInfo)
    {
        goToCarDetails = true;
        idCarToShow = carInfo.ID;
        sceneLoader.LoadMainScene(MainScene.MAIN_MENU);
    }

    public void GoToGarage(int carId)
    {
        goToCarDetails = true;
        idCarToShow = carId;
        sceneLoader.LoadMainScene(MainScene.MAIN_MENU);
    }

    public void GoTo2Game() {
        sceneLoader.LoadMainScene(MainScene.GAME);
    }

    public float CurrentAsyncProgress() {
        return sceneLoader.asyncProgress;
    }
}
