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
        public int timeBetweenItems;
        public int timeBetweenResetItems;
        public int positionCarUnlock;

        /// <summary>
        /// The first ladder, which ends with a car; the ladders after it.
        /// </summary>
        public Prize[] firstTimeRewards;
        public Prize[] rewards;

        public int GetTimeBetweenItems()
        {
            return timeBetweenItems;
        }

        public int GetTimeBetweenResetItems()
        {
            return timeBetweenResetItems;
        }

        public Prize[] GetRewards(bool isFirstTime)
        {
            return isFirstTime ? firstTimeRewards : rewards;
        }

        public int GetNumOfDays()
        {
            return firstTimeRewards.Length;
        }

        public int GetPositionCarUnlock()
        {
            return positionCarUnlock;
        }
    }
}
