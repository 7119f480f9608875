using System.Collections.Generic;

/// <summary>
/// The current challenge rotation: the challenge ids with the car each one requires (same index),
/// and the same pairs keyed by the challenge's playerPrefsKey.
/// </summary>
[System.Serializable]
public class _ManagerChallengeChronometer
{
    public int[] challengeIds;
    public int[] carIds;
    public Dictionary<string, int> availablesChallenges = new Dictionary<string, int>();
}
