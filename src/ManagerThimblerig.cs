using UnityEngine;

/// <summary>
/// The thimblerig played when a challenge is won: one of the challenge's three prizes is drawn by
/// its weight and given, half of it when the challenge had been completed before
/// (ManagerPlayerProgress.ReduceRewardForChallenge).
/// </summary>
public class ManagerThimblerig : Singleton<ManagerThimblerig>
{
    /// <summary>
    /// The prize given by the last thimblerig.
    /// </summary>
    public Prize lastPrize;

    /// <summary>
    /// Plays the thimblerig of the challenge in play; outside a challenge there is none to play.
    /// </summary>
    public void LaunchThimblerig()
    {
        ChallengeInfo challengeInfo = Singleton<ManagerScenes>.instance.challengeInfo;
        if (challengeInfo == null)
        {
            Logger.Log("THIMBLERIG", "No challenge in play");
            return;
        }
        Prize[] prizes = challengeInfo.slotsThimblerig.GetRoulettePrizeList().ToArray();
        float[] weights = new float[prizes.Length];
        for (int i = 0; i < prizes.Length; i++)
        {
            weights[i] = prizes[i].weight;
        }
        lastPrize = JsonUtility.FromJson<Prize>(JsonUtility.ToJson(prizes[AxesRandom.RandomByFrecuency(weights)]));
        if (Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge)
        {
            lastPrize.amount = Mathf.CeilToInt(lastPrize.amount / 2f);
        }
        Logger.Log("THIMBLERIG", "Prize " + lastPrize.name + " x" + lastPrize.amount);
        lastPrize.Give();
    }
}
