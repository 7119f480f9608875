using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Car discount offers of the economy that may be put on show.
    /// </summary>
    [Serializable]
    public class CarDiscountOfferDAO
    {
        public List<CarDiscountOffer> carOffers = new List<CarDiscountOffer>();

        public List<CarDiscountOffer> GetCarOffers()
        {
            return carOffers;
        }
    }
}
