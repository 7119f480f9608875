using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Blueprint data of the economy: respawn timer in seconds, spawners and their currencies, how
    /// many are out at once.
    /// </summary>
    [Serializable]
    public class BlueprintDAO
    {
        public int timeBetweenItems;
        public int maxItemsAvailable;
        public BluePrintInfo[] spawners;

        public int GetTimeBetweentItems()
        {
            return timeBetweenItems;
        }

        public CurrencyType GetBluePrintBySpawner(int id)
        {
            return Array.Find(spawners, x => x.id == id).currencyType;
        }

        /// <summary>
        /// One entry per spawner, read from its saved state.
        /// </summary>
        public List<BluePrintInfo> GetBluePrints()
        {
            return new List<BluePrintInfo>(Array.ConvertAll(spawners, x => new BluePrintInfo(x.id)));
        }

        public int GetMaxItemsAvailable()
        {
            return maxItemsAvailable;
        }
    }
}
