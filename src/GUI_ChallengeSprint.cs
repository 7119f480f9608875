using UnityEngine;

/// <summary>
/// Sprint HUD: chronometers, the arrow to the next checkpoint, the partial times and the result.
/// </summary>
public class GUI_ChallengeSprint : MonoBehaviour
{
    public UIPanel pnSprint;
    [HideInInspector]
    public SprintChallenge managerSprint;

    public void StartChallenge()
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void UpdateChronometer(float timeLeft)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void UpdateChronometerTotalTime(float timePassed)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void SetNextWayPointForArrow(Transform wayPoint)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void InsertEntryTime(int checkpoint, float partialTime)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void ShowResultPanel(ScoreSprintChallengeInfo score, bool completed)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
