using UnityEngine;

/// <summary>
/// Map icon of a challenge entry point.
/// </summary>
public class GUIChallangeEntryPoint2DElement : MonoBehaviour
{
    public void SetElementUI(ChallengeInfo challengeInfo)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
