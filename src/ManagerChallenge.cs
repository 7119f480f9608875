using System.Collections.Generic;
using EconomyModel;
using UnityEngine;

/// <summary>
/// Holds the challenge definitions, finds them by id or map cluster and reports scores to their
/// leaderboards. The ChallengeInfos are made on Awake from the economy data, one child object
/// each, and their best scores are read again on every AutoLoad signal.
/// </summary>
public class ManagerChallenge : Singleton<ManagerChallenge>
{
    /// <summary>
    /// Set while a challenge is being entered, so it is not entered twice.
    /// </summary>
    public bool enterAChallenge;

    /// <summary>
    /// Lets every entry point offer its challenge, whether the rotation lists it or not.
    /// </summary>
    public bool debugChallenges;

    public EntryPointGUILogic startChallengePanel;

    public List<ChallengeInfo> challenges = new List<ChallengeInfo>();

    void Awake()
    {
        foreach (ChallengeDAO.Definition definition in Singleton<EconomyManager>.instance.challengeDAO.challenges)
        {
            challenges.Add(CreateChallengeInfo(definition));
        }
        Load();
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }

    void Load()
    {
        foreach (ChallengeInfo challengeInfo in challenges)
        {
            challengeInfo.Load();
        }
    }

    ChallengeInfo CreateChallengeInfo(ChallengeDAO.Definition definition)
    {
        GameObject go = new GameObject(definition.playerPrefsKey);
        go.transform.SetParent(transform);
        ChallengeInfo challengeInfo;
        switch (definition.challengeType)
        {
            case ChallengeType.Sprint:
                SprintChallengeInfo sprint = go.AddComponent<SprintChallengeInfo>();
                sprint.configurationInfo.timeLimit = definition.timeLimit;
                challengeInfo = sprint;
                break;
            case ChallengeType.Radar:
                RadarChallengeInfo radar = go.AddComponent<RadarChallengeInfo>();
                radar.configurationInfo.timeLimit = definition.timeLimit;
                radar.configurationInfo.minimunAverageSpeed = definition.minimunAverageSpeed;
                challengeInfo = radar;
                break;
            case ChallengeType.Search:
                SearchChallengeInfo search = go.AddComponent<SearchChallengeInfo>();
                search.configurationInfo.timeLimit = definition.timeLimit;
                search.configurationInfo.minimunPoints = definition.minimunPoints;
                challengeInfo = search;
                break;
            default:
                GymkhanaChallengeInfo gymkhana = go.AddComponent<GymkhanaChallengeInfo>();
                gymkhana.configurationInfo.timeLimit = definition.timeLimit;
                gymkhana.configurationInfo.minimunPoints = definition.minimunPoints;
                challengeInfo = gymkhana;
                break;
        }
        challengeInfo.challengeID = definition.challengeID;
        challengeInfo.challengeType = definition.challengeType;
        challengeInfo.challengeScene = definition.challengeScene;
        challengeInfo.cluster = definition.cluster;
        challengeInfo.playerPrefsKey = definition.playerPrefsKey;
        challengeInfo.challengeLocalizationKey = definition.challengeLocalizationKey;
        challengeInfo.challengeAuxName = definition.challengeAuxName;
        challengeInfo.leaderboards = definition.leaderboards;
        challengeInfo.slotsThimblerig = definition.slotsThimblerig;
        return challengeInfo;
    }

    public ChallengeInfo FindChallengeInfoInstance(int challengeID)
    {
        return challenges.Find(c => c.challengeID == challengeID);
    }

    /// <summary>
    /// The challenge whose entry point sits in the given map cluster, or null.
    /// </summary>
    public ChallengeInfo FindChallengeInfoByCluster(int cluster)
    {
        return challenges.Find(c => c.cluster == cluster);
    }

    /// <summary>
    /// Sends the score to the challenge's leaderboard when it has one and the player is signed in.
    /// </summary>
    public void ReportScore(ChallengeInfo challengeInfo, long score)
    {
        if (challengeInfo.leaderboards && Singleton<ManagerSocial>.instance.IsPlayerLoged())
        {
            Singleton<ManagerSocial>.instance.ReportScrore(score, UtilChallenge.GetLeaderBoardID(challengeInfo));
        }
    }

    /// <summary>
    /// Shows the challenge's leaderboard, signing the player in first when needed.
    /// </summary>
    public void GoToLeaderboard(int challengeID)
    {
        string leaderboardId = UtilChallenge.GetLeaderBoardID(FindChallengeInfoInstance(challengeID));
        if (Singleton<ManagerSocial>.instance.IsPlayerLoged())
        {
            Singleton<ManagerSocial>.instance.ShowLeaderboardUI(leaderboardId);
        }
        else
        {
            Singleton<ManagerSocial>.instance.Login(logged =>
            {
                if (logged)
                {
                    Singleton<ManagerSocial>.instance.ShowLeaderboardUI(leaderboardId);
                }
            });
        }
    }
}
