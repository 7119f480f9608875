/*
 * Starts a challenge by recording it in the scene manager, subscribing to the finished-loading
 * event and loading the challenge's scene additively. When that event reports a non-null
 * Challenge, the controller initializes it with the stored info and unsubscribes. On enable, it
 * resumes a challenge that the scene manager still marks as pending.
 */
using UnityEngine;

public class ChallengeEntryPointController : MonoBehaviour
{
    public EntryPointBehaviour[] entryPoints;
    /// <summary>
    /// Filled on first read by a scene search. It stays null while no controller exists in the
    /// scene.
    /// </summary>
    private static ChallengeEntryPointController _instance;
    public ChallengeInfo challengeInfo;

    public static ChallengeEntryPointController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<ChallengeEntryPointController>();
            }
            return _instance;
        }
    }
    void OnEnable()
    {
        if (Singleton<ManagerScenes>.instance.challengeInfo && Singleton<ManagerScenes>.instance.goToChallenge)
        {
            LoadChallenge(Singleton<ManagerScenes>.instance.challengeInfo);
        }

    }
    void OnDisable()
    {
        // Drops the handler even if loading never reported a challenge, so a disabled controller
        // is not called.
        ManagerScenes.OnFinishedLoadingChallenge -= new ManagerScenes.FinishedLoadingChallengeCallback(InitializeChallenge);
    }

    public void LoadChallenge(ChallengeInfo challengeInfo)
    {
        this.challengeInfo = challengeInfo;
        Singleton<ManagerScenes>.instance.goToChallenge = true;
        Singleton<ManagerScenes>.instance.challengeInfo = challengeInfo;

        ManagerScenes.OnFinishedLoadingChallenge += new ManagerScenes.FinishedLoadingChallengeCallback(InitializeChallenge);
        Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(this.challengeInfo.challengeScene, AdvScene.CHALLENGE), true);
    }
    /// <summary>
    /// Method to call when a challenge is initialized
    /// </summary>
    /// <param name="challenge"></param>
    void InitializeChallenge(Challenge challenge)
    {
        // A null report leaves the handler subscribed, so it can act on the next report.
        if (challenge != null)
        {
            challenge.InitializeChallenge(this.challengeInfo);
            ManagerScenes.OnFinishedLoadingChallenge -= new ManagerScenes.FinishedLoadingChallengeCallback(InitializeChallenge);
        }
    }

}
