using System;

namespace EconomyModel
{
    /// <summary>
    /// Offer timing of the economy: the wait between offers, drawn at random, in seconds.
    /// </summary>
    [Serializable]
    public class BundleOfferParamsDAO
    {
        public int minTimeBetweenOffers;
        public int maxTimeBetweenOffers;

        public int GetRandomTime()
        {
            return UnityEngine.Random.Range(minTimeBetweenOffers, maxTimeBetweenOffers + 1);
        }
    }
}
