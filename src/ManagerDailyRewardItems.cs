/// <summary>
/// Saved state of the daily-reward ladder: the prize of each day, each day's state and the
/// current day.
/// </summary>
[System.Serializable]
public class ManagerDailyRewardItems
{
    public Prize[] rewards;
    public DailyRewardStates[] actives;
    public int current;
    public bool isFirstTime = true;

    /// <summary>
    /// Starts a new ladder with these prizes.
    /// </summary>
    public void ReloadReward(Prize[] rewards)
    {
        throw new System.NotImplementedException("rewards, issue 9");
    }

    /// <summary>
    /// Moves the ladder on to the next day.
    /// </summary>
    public void ActiveNext()
    {
        throw new System.NotImplementedException("rewards, issue 9");
    }

    /// <summary>
    /// Gives the current day's prize, twice with isX2, and marks the day claimed.
    /// </summary>
    public void Claim(bool isX2)
    {
        throw new System.NotImplementedException("rewards, issue 9");
    }
}
