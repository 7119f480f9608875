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
        /// <summary>
        /// Numbers by tier (1, 2, 3) or by reward type (BRONZE, SILVER, GOLD).
        /// </summary>
        [Serializable]
        public class Values
        {
            public int[] values;
        }

        [Serializable]
        public class Cluster
        {
            public int cluster;
            public int[] itemsByTier;
        }

        public int timeBetweenItems;
        public BulleyeInfo[] bullEyes;

        /// <summary>
        /// For each tier, the weights of BRONZE, SILVER and GOLD.
        /// </summary>
        public Values[] percentageByTier;

        /// <summary>
        /// Amounts of BRONZE, SILVER and GOLD.
        /// </summary>
        public int[] rewardByType;
        public Cluster[] clusters;

        public int GetTimeBetweentItems()
        {
            return timeBetweenItems;
        }

        public List<BulleyeInfo> GetBullEyes()
        {
            return new List<BulleyeInfo>(Array.ConvertAll(bullEyes, x => new BulleyeInfo(x.id, x.tier, x.cluster)));
        }

        public int[] GetPercentageByTier(int tier)
        {
            return percentageByTier[tier - 1].values;
        }

        public int GetRewardByType(BulleyesRewardType type)
        {
            return rewardByType[(int)type - 1];
        }

        public int[] GetNumberOfItemAvailableByCluster(int cluster)
        {
            return Array.Find(clusters, x => x.cluster == cluster).itemsByTier;
        }
    }
}
