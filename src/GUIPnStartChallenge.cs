using UnityEngine;

/// <summary>
/// Welcome panel shown before a challenge's countdown.
/// </summary>
public class GUIPnStartChallenge : MonoBehaviour
{
    public ChallengeInfo challengeInfo;
}
