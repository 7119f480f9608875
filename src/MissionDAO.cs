using System;
using System.Collections.Generic;
using UnityEngine;

namespace EconomyModel
{
    /// <summary>
    /// Mission data of the economy: every mission a slot can get, with its target, rewards and times
    /// in seconds (timeGame to reach the target, timeWait before the slot's next mission).
    /// </summary>
    [Serializable]
    public class MissionDAO
    {
        public List<MissionData> missions;

        /// <summary>
        /// A random mission among those whose slotAssign marks the slot's SlotID.
        /// </summary>
        public MissionData GetRandomMission(Vector3 slotID)
        {
            List<MissionData> candidates = missions.FindAll(m => Vector3.Dot(m.slotAssign, slotID) > 0);
            return candidates[AxesRandom.Range(0, candidates.Count)];
        }

        public MissionData GetMissionById(int id)
        {
            return missions.Find(m => m.id == id);
        }
    }
}
