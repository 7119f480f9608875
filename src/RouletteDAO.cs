using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Roulette data of the economy: timer in seconds, prizes with their weights (ids from 1).
    /// </summary>
    [Serializable]
    public class RouletteDAO
    {
        public int timeBetweenItems;
        public Prize[] prizes;

        public int GetTimeBetweenItems()
        {
            return timeBetweenItems;
        }

        public List<Prize> GetPrizes()
        {
            return new List<Prize>(prizes);
        }
    }
}
