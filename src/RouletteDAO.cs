using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Roulette data of the economy: timer in seconds, prizes.
    /// </summary>
    [Serializable]
    public class RouletteDAO
    {
        public int GetTimeBetweenItems()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public List<Prize> GetPrizes()
        {
            throw new NotImplementedException("rewards, issue 9");
        }
    }
}
