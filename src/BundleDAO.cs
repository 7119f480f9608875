using System;

namespace EconomyModel
{
    /// <summary>
    /// Bundle data of the economy: how long the starter bundle stays on show, in seconds.
    /// </summary>
    [Serializable]
    public class BundleDAO
    {
        public int starterBundleTimer;

        public int GetStarterBundleTimer()
        {
            return starterBundleTimer;
        }
    }
}
