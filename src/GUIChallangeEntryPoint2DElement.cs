using UnityEngine;

/// <summary>
/// Map icon of a challenge entry point: the challenge's icon, and a mark once it is completed.
/// </summary>
public class GUIChallangeEntryPoint2DElement : MonoBehaviour
{
    public UILabel icChallenge;
    public UIWidget wdCompleted;

    public void SetElementUI(ChallengeInfo challengeInfo)
    {
        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(challengeInfo.challengeType);
        NGUITools.SetActive(wdCompleted.gameObject, challengeInfo.completed);
    }
}
