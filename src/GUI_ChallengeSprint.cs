/*
 * Shows the sprint panel when the countdown ends and starts SprintChallenge. The run then feeds in
 * the time left, the time passed, the checkpoint the arrow points at and each partial time. The
 * result fills the finish panel with completed or failed values, both measured against the
 * challenge's score info.
 */
using UnityEngine;

/// <summary>
/// Sprint HUD: chronometers, the arrow to the next checkpoint, the partial times and the result.
/// </summary>
public class GUI_ChallengeSprint : MonoBehaviour
{
    public GUI_ChallengeController guiChallengeController;
    public UIPanel pnSprint;
    public UILabel lbChrono;
    public UILabel lbTotalTime;
    public UIGrid wdPartialTimes;
    public Gui_SprintPartialTimeEntry partialTimeEntry;
    [HideInInspector]
    public SprintChallenge managerSprint;
    /// <summary>
    /// The checkpoint the arrow points at.
    /// </summary>
    [HideInInspector]
    public Transform arrowTarget;

    /// <summary>
    /// Called when the countdown ends.
    /// </summary>
    public void StartChallenge()
    {
        UtilChallenge.ShowModePanel(guiChallengeController, pnSprint);
        managerSprint.StartChallenge();
    }

    public void UpdateChronometer(float timeLeft)
    {
        lbChrono.text = Converter.SecondsToRaceTime(timeLeft, true);
    }

    public void UpdateChronometerTotalTime(float timePassed)
    {
        lbTotalTime.text = Converter.SecondsToRaceTime(timePassed, true);
    }

    public void SetNextWayPointForArrow(Transform wayPoint)
    {
        arrowTarget = wayPoint;
    }

    public void InsertEntryTime(int checkpoint, float partialTime)
    {
        // Each call clones partialTimeEntry as a new child of the grid, so one row is added for
        // each checkpoint reached, and only the new row's label is set.
        NGUITools.AddChild(wdPartialTimes.gameObject, partialTimeEntry.gameObject).GetComponent<Gui_SprintPartialTimeEntry>().UpdateTimeLabel(partialTime);
        // Without Reposition the new row would stay where it was added instead of being laid out
        // after the others.
        wdPartialTimes.Reposition();
    }

    public void ShowResultPanel(ScoreSprintChallengeInfo score, bool completed)
    {
        GUIPnChallengeFinish finish = UtilChallenge.ShowFinishPanel(guiChallengeController, pnSprint, completed);
        if (completed)
        {
            finish.SetValuesForChallengeCompleted(score, managerSprint.challengeInfo.scoreInfo);
        }
        else
        {
            finish.SetValuesForChallengeFailed(score, managerSprint.challengeInfo.scoreInfo);
        }
    }
}
