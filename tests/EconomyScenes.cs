using System;
using UnityEngine;

/// <summary>
/// Helpers of the economy tests that press, wait or read.
/// </summary>
static class EconomyScenes
{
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
