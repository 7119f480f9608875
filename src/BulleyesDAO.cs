using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Bullseye data of the economy: respawn timer in seconds, targets, tier weights, rewards,
    /// counts per cluster.
    /// </summary>
    [Serializable]
    public class BulleyesDAO
    {
        public int GetTimeBetweentItems()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public List<BulleyeInfo> GetBullEyes()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public int[] GetPercentageByTier(int tier)
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public int GetRewardByType(BulleyesRewardType type)
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public int[] GetNumberOfItemAvailableByCluster(int cluster)
        {
            throw new NotImplementedException("rewards, issue 9");
        }
    }
}
