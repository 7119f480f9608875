using System;

namespace EconomyModel
{
    /// <summary>
    /// Challenge data of the economy.
    /// </summary>
    [Serializable]
    public class ChallengeDAO
    {
        public int GetTicketsSpendByChallenge()
        {
            throw new NotImplementedException("challenges, issue 7");
        }
    }
}
