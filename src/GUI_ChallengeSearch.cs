/*
 * Shows the search panel when the countdown ends, gives it the challenge's minimum score and
 * starts SearchChallenge. From then on, the chronometer and the points of each hit pass straight
 * to GUIPnSearch. The result fills the finish panel with completed or failed values, both measured
 * against the challenge's score info.
 */
using UnityEngine;

/// <summary>
/// Search HUD: chronometer, the points of each hit and the result.
/// </summary>
public class GUI_ChallengeSearch : MonoBehaviour
{
    public GUI_ChallengeController guiChallengeController;
    public UIPanel pnSearch;
    public GUIPnSearch gUIPnSearch;
    [HideInInspector]
    public SearchChallenge managerSearch;

    /// <summary>
    /// Called when the countdown ends.
    /// </summary>
    public void StartChallenge()
    {
        UtilChallenge.ShowModePanel(guiChallengeController, pnSearch);
        // The minimum is read through managerSearch, which is hidden from the Inspector, so it
        // must be assigned before StartChallenge runs.
        gUIPnSearch.SetMinimunScore(managerSearch.challengeInfo.configurationInfo.minimunPoints);
        managerSearch.StartChallenge();
    }

    public void UpdateChronometer(float timeLeft)
    {
        gUIPnSearch.UpdateChronometer(timeLeft);
    }

    public void UpdateDestructionScore(float points)
    {
        gUIPnSearch.RecordDestructionStunt(points);
    }

    public void ShowResultPanel(ScoreSearchChallengeInfo score, bool completed)
    {
        GUIPnChallengeFinish finish = UtilChallenge.ShowFinishPanel(guiChallengeController, pnSearch, completed);
        if (completed)
        {
            finish.SetValuesForChallengeCompleted(score, managerSearch.challengeInfo.scoreInfo);
        }
        else
        {
            finish.SetValuesForChallengeFailed(score, managerSearch.challengeInfo.scoreInfo);
        }
    }
}
