using System;
using System.Collections.Generic;

namespace EconomyModel
{
    /// <summary>
    /// Challenge data of the economy: the tickets a run costs, the ticket refill and rotation timers,
    /// and the challenge definitions that ManagerChallenge turns into ChallengeInfos.
    /// </summary>
    [Serializable]
    public class ChallengeDAO
    {
        public int ticketsSpendByChallenge;
        /// <summary>Seconds to refill one ticket.</summary>
        public double timeBetweenTickets;
        /// <summary>Seconds a rotation of challenges lasts.</summary>
        public double timeBetweenRotations;
        public int challengesByRotation;
        public List<Definition> challenges = new List<Definition>();

        public int GetTicketsSpendByChallenge()
        {
            return ticketsSpendByChallenge;
        }

        /// <summary>
        /// One challenge: what ChallengeInfo holds, its rules (the fields its type reads), its three
        /// prizes and the car it requires (0 for any).
        /// </summary>
        [Serializable]
        public class Definition
        {
            public int challengeID;
            public ChallengeType challengeType;
            public string challengeScene;
            public int cluster;
            public string playerPrefsKey;
            public string challengeLocalizationKey;
            public string challengeAuxName;
            public bool leaderboards;
            public int carId;
            public float timeLimit;
            public float minimunPoints;
            public float minimunAverageSpeed;
            public SlotsThimblerig slotsThimblerig;
        }
    }
}
