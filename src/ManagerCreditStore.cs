using UnityEngine;

/// <summary>
/// Opens the credit store panel.
/// </summary>
public class ManagerCreditStore : Singleton<ManagerCreditStore>
{
    public GameObject pnCreditStore;

    /// <summary>
    /// The store panel once it has been instantiated.
    /// </summary>
    public GameObject pnInstantiate;

    public bool isRewindOpened;

    /// <summary>
    /// Shows the store panel on the current UI root, instantiating it the first time in a scene.
    /// </summary>
    public void LoadCreditStore()
    {
        if (pnInstantiate == null)
        {
            pnInstantiate = NGUITools.AddChild(UIRootController.currentUIRoot, pnCreditStore);
        }
        else
        {
            NGUITools.SetActive(pnInstantiate, true);
        }
    }
}
