using UnityEngine;

/// <summary>
/// Radar HUD: chronometer, the arrow to the next speed trap, the speeds measured and the result.
/// </summary>
public class GUI_ChallengeRadar : MonoBehaviour
{
    public UIPanel pnRadar;
    [HideInInspector]
    public RadarChallenge managerRadar;

    public void StartChallenge()
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void UpdateChronometer(float timeLeft)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void SetNextWayPointForArrow(Transform radarPoint)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void InsertEntryTime(int checkpoint, float speed)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void ShowResultPanel(ScoreRadarChallengeInfo score, bool completed)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
