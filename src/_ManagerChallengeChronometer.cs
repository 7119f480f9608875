using System.Collections.Generic;

/// <summary>
/// The current challenge rotation: the challenge ids with the car each one requires (same index),
/// and the same pairs keyed by the challenge's playerPrefsKey (rebuilt on load, not saved).
/// rotation counts the rotations so far.
/// </summary>
[System.Serializable]
public class _ManagerChallengeChronometer
{
    public int rotation;
    public int[] challengeIds;
    public int[] carIds;
    public Dictionary<string, int> availablesChallenges = new Dictionary<string, int>();
}
