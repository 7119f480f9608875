using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Gacha data of the economy: timer in seconds, price, prizes and how many one box gives.
    /// </summary>
    [Serializable]
    public class GachaDAO
    {
        public int timeBetweenItems;
        public Price price;
        public int prizesByGacha;
        public Prize[] prizes;

        public int GetTimeBetweenItems()
        {
            return timeBetweenItems;
        }

        public Price GetPrice()
        {
            return price;
        }

        public List<Prize> GetGachaPosiblePrizes()
        {
            return new List<Prize>(prizes);
        }

        /// <summary>
        /// Draws the prizes of one box, each by the weights of all prizes.
        /// </summary>
        public List<Prize> GetGachaPrizes()
        {
            float[] weights = Array.ConvertAll(prizes, x => x.weight);
            List<Prize> drawn = new List<Prize>();
            for (int i = 0; i < prizesByGacha; i++)
            {
                drawn.Add(prizes[AxesRandom.RandomByFrecuency(weights)]);
            }
            return drawn;
        }
    }
}
