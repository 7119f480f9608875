using System;
using UnityEngine;

/// <summary>
/// Helpers of the economy tests that press, wait or read; Add and Child are left only for the
/// restore-purchases test, until it goes through the settings panel.
/// </summary>
static class EconomyScenes
{
    public static T Add<T>(string name, Action<T> fill = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(UIRootController.currentUIRoot.transform);
        T widget = go.AddComponent<T>();
        fill?.Invoke(widget);
        go.SetActive(true);
        return widget;
    }

    public static T Child<T>(Component parent, string name) where T : Component
    {
        return GameScenes.Economy.Widget<T>(parent.gameObject, name);
    }

    public static GUIWdCreditStoreController OpenStore()
    {
        GUIControllerMainMenu.instance.GoToOffer();
        Engine.Frame();
        return Singleton<ManagerCreditStore>.instance.pnInstantiate.GetComponent<GUIWdCreditStoreController>();
    }

    public static GUIWdCreditStoreButton PackButton(CreditStore pack) =>
        Array.Find(OpenStore().GetComponentsInChildren<GUIWdCreditStoreButton>(), b => b.creditStore == pack);

    /// <summary>The one popup of that name open on the UI root, or null.</summary>
    public static GameObject Popup(string name)
    {
        Transform popup = UIRootController.currentUIRoot.transform.Find(name + "(Clone)");
        return popup != null ? popup.gameObject : null;
    }
}
