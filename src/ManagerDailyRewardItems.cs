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
    /// Starts a new ladder with these prizes, its first day current.
    /// </summary>
    public void ReloadReward(Prize[] rewards)
    {
        this.rewards = rewards;
        actives = new DailyRewardStates[rewards.Length];
        current = 0;
        actives[current] = DailyRewardStates.CURRENT;
    }

    /// <summary>
    /// Moves the ladder on to the next day.
    /// </summary>
    public void ActiveNext()
    {
        current++;
        actives[current] = DailyRewardStates.CURRENT;
    }

    /// <summary>
    /// Gives the current day's prize, twice with isX2, and marks the day claimed.
    /// </summary>
    public void Claim(bool isX2)
    {
        actives[current] = DailyRewardStates.CLAIMED;
        rewards[current].Give();
        if (isX2)
        {
            rewards[current].Give();
        }
    }
}
