using System;

namespace EconomyModel
{
    /// <summary>
    /// Offer timing of the economy: the wait between offers, drawn at random, in seconds.
    /// </summary>
    [Serializable]
    public class BundleOfferParamsDAO
    {
        public int GetRandomTime()
        {
            throw new NotImplementedException("economy, issue 4");
        }
    }
}
