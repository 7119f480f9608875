using System;

namespace EconomyModel
{
    /// <summary>
    /// Daily reward data of the economy: timers in seconds, the reward ladder, the day that gives
    /// a car.
    /// </summary>
    [Serializable]
    public class DailyRewardDAO
    {
        public int GetTimeBetweenItems()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public int GetTimeBetweenResetItems()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public Prize[] GetRewards(bool isFirstTime)
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public int GetNumOfDays()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public int GetPositionCarUnlock()
        {
            throw new NotImplementedException("rewards, issue 9");
        }
    }
}
