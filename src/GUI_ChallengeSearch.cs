using UnityEngine;

/// <summary>
/// Search HUD: chronometer, the points of each hit and the result.
/// </summary>
public class GUI_ChallengeSearch : MonoBehaviour
{
    public UIPanel pnSearch;
    public GUIPnSearch gUIPnSearch;
    [HideInInspector]
    public SearchChallenge managerSearch;

    public void StartChallenge()
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void UpdateChronometer(float timeLeft)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void UpdateDestructionScore(float points)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void ShowResultPanel(ScoreSearchChallengeInfo score, bool completed)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
