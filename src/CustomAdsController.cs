using UnityEngine;

/// <summary>
/// Shows the game's own ads (GUIWdCustomAds) in place of the ad network's.
/// </summary>
public class CustomAdsController : MonoBehaviour
{
    public void Init()
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public void LoadAdVideo(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public void LoadAdVideoWithPostProcess(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        throw new System.NotImplementedException("economy, issue 4");
    }
}
