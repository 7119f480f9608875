using UnityEngine;

/// <summary>
/// Welcome panel shown before a challenge's countdown. The challenge has loaded once it shows, so
/// it tells ManagerScenes that loading has finished, which takes the loading screen away.
/// </summary>
public class GUIPnStartChallenge : MonoBehaviour
{
    public ChallengeInfo challengeInfo;

    void OnEnable()
    {
        Singleton<ManagerScenes>.instance.LaunchOnFinishedLoading();
    }
}
