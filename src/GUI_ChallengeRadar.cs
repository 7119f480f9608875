using UnityEngine;

/// <summary>
/// Radar HUD: chronometer, the arrow to the next speed trap, the speeds measured and the result.
/// </summary>
public class GUI_ChallengeRadar : MonoBehaviour
{
    public GUI_ChallengeController guiChallengeController;
    public UIPanel pnRadar;
    public UILabel lbChrono;
    public UILabel lbLastSpeed;
    [HideInInspector]
    public RadarChallenge managerRadar;
    /// <summary>
    /// The speed trap the arrow points at.
    /// </summary>
    [HideInInspector]
    public Transform arrowTarget;

    /// <summary>
    /// Called when the countdown ends.
    /// </summary>
    public void StartChallenge()
    {
        UtilChallenge.ShowModePanel(guiChallengeController, pnRadar);
        managerRadar.StartChallenge();
    }

    public void UpdateChronometer(float timeLeft)
    {
        lbChrono.text = Converter.SecondsToRaceTime(timeLeft, true);
    }

    public void SetNextWayPointForArrow(Transform radarPoint)
    {
        arrowTarget = radarPoint;
    }

    public void InsertEntryTime(int checkpoint, float speed)
    {
        lbLastSpeed.text = string.Format(Localization.Get("events_speed_camera_checkpoint"), checkpoint) + " " + Converter.MSToCurrentUnits(speed, true);
    }

    public void ShowResultPanel(ScoreRadarChallengeInfo score, bool completed)
    {
        GUIPnChallengeFinish finish = UtilChallenge.ShowFinishPanel(guiChallengeController, pnRadar, completed);
        if (completed)
        {
            finish.SetValuesForChallengeCompleted(score, managerRadar.challengeInfo.scoreInfo);
        }
        else
        {
            finish.SetValuesForChallengeFailed(score, managerRadar.challengeInfo.scoreInfo);
        }
    }
}
