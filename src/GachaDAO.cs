using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Gacha data of the economy: timer in seconds, price, prizes.
    /// </summary>
    [Serializable]
    public class GachaDAO
    {
        public int GetTimeBetweenItems()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public Price GetPrice()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public List<Prize> GetGachaPosiblePrizes()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public List<Prize> GetGachaPrizes()
        {
            throw new NotImplementedException("rewards, issue 9");
        }
    }
}
