/// <summary>
/// Keeps the remote configuration (RemoteConfigurationBO) and says when to fetch it again.
/// </summary>
public class RemoteConfiguration : Singleton<RemoteConfiguration>
{
    public RemoteConfigurationBO remoteConfigurationBO = new RemoteConfigurationBO();

    public bool adplacementMenuToGarage
    {
        get { return remoteConfigurationBO.adplacement_menu_garage; }
    }

    public bool adplacementTopbarSettings
    {
        get { return remoteConfigurationBO.adplacement_topbar_configuration; }
    }

    public bool adplacementIngamePause
    {
        get { return remoteConfigurationBO.adplacement_ingame_pause; }
    }

    public bool globalBanner
    {
        get { return remoteConfigurationBO.global_banner; }
    }

    public bool rateUsEnable
    {
        get { return remoteConfigurationBO.rate_us_enable; }
    }

    public bool IsTimeToRefresh()
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public string GetFileName()
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public void RefresRemoteData(RemoteConfigurationBO remoteConfigurationBO)
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public void RefreshDate()
    {
        throw new System.NotImplementedException("economy, issue 4");
    }
}
