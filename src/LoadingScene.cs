/*
 * Runs a loading overlay. On enable it subscribes to ManagerScenes.OnFinishedLoading, hides any ad
 * banner and raises OnLoadingScene with mustLaunchAutoSave. On start it sets the label text and
 * registers a back-button action. When loading finishes, it removes that action and destroys
 * itself one real-time second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour {
    public static LoadingSceneCallBack OnLoadingScene;
    public bool mustLaunchAutoSave = true;

    void OnEnable() {
        ManagerScenes.OnFinishedLoading += OnFinishedLoading;
        if (Singleton<ManagerAds>.instance)
            Singleton<ManagerAds>.instance.HideAdBanner();
        // Aviso para que se puedan realizar unas acciones al destruir la loading
        if (OnLoadingScene != null)
            OnLoadingScene(mustLaunchAutoSave);
    }

    void OnDisable() {
        ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
    }

    // Use this for initialization
    void Start () {
        Debug.Log("LoadingScene.Start:::::::::::::" + gameObject.name);
        transform.Find("LoadingCanvas/Loadingtext").GetComponent<Text>().text = "加载中...";
        if (Singleton<BackButton>.instance) {
            Singleton<BackButton>.instance.AddAction(EmptyBackButton);
        }

    }

    void OnFinishedLoading() {
        Singleton<BackButton>.instance.RemoveAction(EmptyBackButton);
        StartCoroutine(DestroyLoading());
    }

    /// <summary>
    /// Its only work is to register itself again with BackButton each time it runs.
    /// </summary>
    void EmptyBackButton() {
        Singleton<BackButton>.instance.AddAction(EmptyBackButton);
    }

    IEnumerator DestroyLoading() {

        // Waits in real time, so the delay still ends even when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1);
        Destroy(gameObject);
    }

}
