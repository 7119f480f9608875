/// <summary>
/// Puts store bundles (the starter pack first) on show and takes them off on the offer timers.
/// </summary>
public class ManagerBundle : Singleton<ManagerBundle>
{
    /// <summary>
    /// The bundle on show, or null.
    /// </summary>
    public VirtualBundle currentBundle;

    public _ManagerBundleData data = new _ManagerBundleData();

    public void ActiveBundle()
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public void ReloadBunde()
    {
        throw new System.NotImplementedException("economy, issue 4");
    }
}
