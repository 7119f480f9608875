using UnityEngine;

/// <summary>
/// Gymkhana HUD: chronometer, total and combo points with the multiplier, the drift and jump
/// scores as they happen, and the result. The welcome screen hides this object; the start of the
/// run shows it again.
/// </summary>
public class GUI_ChallengeGymkana : MonoBehaviour
{
    public GUI_ChallengeController guiChallengeController;
    public UIPanel pnGymkana;
    public GUIPnGhymkhana gUIPnGhymkhana;
    public UILabel lbChrono;
    public UILabel lbTotalPoints;
    public UILabel lbPartialPoints;
    public UILabel lbMultiplier;
    public UILabel lbDrift;
    public UILabel lbJump;
    [HideInInspector]
    public GymkhanaChallenge managerGymkhana;

    /// <summary>
    /// Called when the countdown ends.
    /// </summary>
    public void StartChallenge()
    {
        gameObject.SetActive(true);
        UtilChallenge.ShowModePanel(guiChallengeController, pnGymkana);
        managerGymkhana.StartChallenge();
    }

    public void UpdateChronometer(float timeLeft)
    {
        lbChrono.text = Converter.SecondsToRaceTime(timeLeft, true);
    }

    public void UpdateScores(float totalPoints, float partialPoints, float multiplier)
    {
        lbTotalPoints.text = totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbPartialPoints.text = partialPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbMultiplier.text = "x" + multiplier;
    }

    /// <summary>
    /// A drift in progress, not yet banked.
    /// </summary>
    public void RegisterDriftScore(float points)
    {
        lbDrift.text = points.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }

    /// <summary>
    /// A drift banked into the combo.
    /// </summary>
    public void UpdateDriftScore(float points)
    {
        lbDrift.text = "+" + points.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }

    public void RegisterJumpScore(float points)
    {
        lbJump.text = points.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }

    public void UpdateJumpScore(float points)
    {
        lbJump.text = "+" + points.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }

    public void ShowResultPanel(ScoreGymkhanaChallengeInfo score, bool completed)
    {
        gUIPnGhymkhana.TimeUP();
        GUIPnChallengeFinish finish = UtilChallenge.ShowFinishPanel(guiChallengeController, pnGymkana, completed);
        if (completed)
        {
            finish.SetValuesForChallengeCompleted(score, managerGymkhana.challengeInfo.scoreInfo);
        }
        else
        {
            finish.SetValuesForChallengeFailed(score, managerGymkhana.challengeInfo.scoreInfo);
        }
    }
}
