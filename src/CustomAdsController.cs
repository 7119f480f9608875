using UnityEngine;

/// <summary>
/// Shows the game's own ads (GUIWdCustomAds, an ad of the bundle on show) in place of the ad
/// network's; the action waiting on the ad goes on when it is closed.
/// </summary>
public class CustomAdsController : MonoBehaviour
{
    public GameObject pnCustomAds;

    public void Init()
    {
        Logger.Log("CustomAdsController", "Init");
    }

    public void LoadAdVideo(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        Show(doSomethingOnCloseAds);
    }

    public void LoadAdVideoWithPostProcess(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        Show(doSomethingOnCloseAds);
    }

    private void Show(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        NGUITools.AddChild(UIRootController.currentUIRoot, pnCustomAds).GetComponent<GUIWdCustomAds>().Init(() =>
        {
            if (doSomethingOnCloseAds != null)
            {
                doSomethingOnCloseAds();
            }
        });
    }
}
