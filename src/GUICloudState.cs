/*
 * Shows a cloud widget while a cloud save runs and a marker while a further save waits, driven by
 * CloudManager's static events; both start hidden each time the component is enabled, and the
 * handlers are detached on disable.
 */
using UnityEngine;

public class GUICloudState : MonoBehaviour 
{
    public UIWidget wdCloud;
    public UISprite spMustSave;

    void OnEnable()
    {
        CloudManager.OnGameCloudSaved += OnGameCloudSaved;
        CloudManager.OnGameCloudMustSaved += OnGameCloudMustSaved;
        NGUITools.SetActive(wdCloud.gameObject, false);
        NGUITools.SetActive(spMustSave.gameObject, false);
    }

    void OnDisable()
    {
        CloudManager.OnGameCloudSaved -= OnGameCloudSaved;
        CloudManager.OnGameCloudMustSaved -= OnGameCloudMustSaved;
    }

    void OnGameCloudSaved(bool isSaving)
    {
        NGUITools.SetActive(wdCloud.gameObject, isSaving);
    }

    void OnGameCloudMustSaved(bool mustSave)
    {
        NGUITools.SetActive(spMustSave.gameObject, mustSave);
    }
}
