using System;
using UnityEngine;

/// <summary>
/// What the economy tests need beyond the scenes the game builds: its widgets (balance, banners,
/// notification banners, car-offer badge) put on the current UI root as a scene would hold them.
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

    public static GUIWdCurrency Currency(CurrencyType currency) =>
        Add<GUIWdCurrency>("wdCurrency" + currency, w =>
        {
            w.currencyType = currency;
            w.lbAmount = Child<UILabel>(w, "lbAmount");
        });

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
