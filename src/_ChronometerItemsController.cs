using System;

namespace ChronometerItems
{
    /// <summary>
    /// Saved state of a ChronometerItemsController.
    /// </summary>
    [Serializable]
    public class _ChronometerItemsController
    {
        public bool isAvailable;
        /// <summary>Seconds left until the item is available.</summary>
        public float timeLeft;
    }
}
