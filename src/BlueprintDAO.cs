using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Blueprint data of the economy: respawn timer in seconds, spawners and their currencies.
    /// </summary>
    [Serializable]
    public class BlueprintDAO
    {
        public int GetTimeBetweentItems()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public CurrencyType GetBluePrintBySpawner(int id)
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public List<BluePrintInfo> GetBluePrints()
        {
            throw new NotImplementedException("rewards, issue 9");
        }

        public int GetMaxItemsAvailable()
        {
            throw new NotImplementedException("rewards, issue 9");
        }
    }
}
