/// <summary>
/// Challenge helpers.
/// </summary>
public static class UtilChallenge
{
    /// <summary>
    /// The id of the challenge's leaderboard, made from its key.
    /// </summary>
    public static string GetLeaderBoardID(ChallengeInfo challengeInfo)
    {
        return "leaderboard_" + challengeInfo.playerPrefsKey.ToLowerInvariant();
    }

    /// <summary>
    /// The countdown is over: its panel goes, the HUD and the mode's panel show.
    /// </summary>
    public static void ShowModePanel(GUI_ChallengeController controller, UIPanel modePanel)
    {
        controller.pnCountDown.gameObject.SetActive(false);
        controller.ShowHud(true);
        modePanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// The run is over: the mode's panel and the HUD go and the win or lose panel shows; a win
    /// plays the thimblerig for one of the prizes.
    /// </summary>
    public static GUIPnChallengeFinish ShowFinishPanel(GUI_ChallengeController controller, UIPanel modePanel, bool completed)
    {
        modePanel.gameObject.SetActive(false);
        controller.ShowHud(false);
        UIPanel panel = completed ? controller.pnChallengeWin : controller.pnChallengeLose;
        panel.gameObject.SetActive(true);
        if (completed)
        {
            Singleton<ManagerThimblerig>.instance.LaunchThimblerig();
        }
        return completed ? controller.guiPnChallengeFinish_win : controller.guiPnChallengeFinish_lose;
    }
}
