using UnityEngine;

/// <summary>
/// Opens the credit store panel.
/// </summary>
public class ManagerCreditStore : Singleton<ManagerCreditStore>
{
    /// <summary>
    /// The store panel once it has been instantiated.
    /// </summary>
    public GameObject pnInstantiate;

    public bool isRewindOpened;

    public void LoadCreditStore()
    {
        throw new System.NotImplementedException("economy, issue 4");
    }
}
