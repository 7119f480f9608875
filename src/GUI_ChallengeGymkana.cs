using UnityEngine;

/// <summary>
/// Gymkhana HUD: chronometer, total and combo points with the multiplier, and the drift and jump
/// scores as they happen.
/// </summary>
public class GUI_ChallengeGymkana : MonoBehaviour
{
    public UIPanel pnGymkana;
    public GUIPnGhymkhana gUIPnGhymkhana;
    [HideInInspector]
    public GymkhanaChallenge managerGymkhana;

    public void StartChallenge()
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void UpdateChronometer(float timeLeft)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void UpdateScores(float totalPoints, float partialPoints, float multiplier)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    /// <summary>
    /// A drift in progress, not yet banked.
    /// </summary>
    public void RegisterDriftScore(float points)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    /// <summary>
    /// A drift banked into the combo.
    /// </summary>
    public void UpdateDriftScore(float points)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void RegisterJumpScore(float points)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }

    public void UpdateJumpScore(float points)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
