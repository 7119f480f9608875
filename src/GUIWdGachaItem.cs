using UnityEngine;

/// <summary>
/// One gacha card: it shows a prize, turns over to reveal it, and tells when it leaves the strip on
/// either side or is opened.
/// </summary>
public class GUIWdGachaItem : MonoBehaviour
{
    public delegate void GachaLimitedReachedCallBack(GUIWdGachaItem gachaItem);
    public delegate void GachaOpenCallBack();

    public static event GachaLimitedReachedCallBack OnGachaLimitedReachedLeft;
    public static event GachaLimitedReachedCallBack OnGachaLimitedReachedRight;
    public static event GachaOpenCallBack OnGachaOpen;

    public UIDragScrollView dragScrollView;
    public BoxCollider2D boxCollider;

    /// <summary>
    /// Where the next card sits on each side of this one.
    /// </summary>
    public UIWidget separationMarginLeft;
    public UIWidget separationMarginRight;

    public TweenRotation tweenRotationDown;
    public TweenPosition tweenPosition;
    public TweenScale tweenScale;

    public UISprite spShadowFaceDown;
    public UISprite spFade;

    /// <summary>
    /// Set on the cards of prizes won, as opposed to the cards of the preview strip.
    /// </summary>
    public bool isReward;

    public ItemState currentState;

    /// <summary>
    /// Shows the prize; isPreview is set for the cards of the moving strip of possible prizes.
    /// </summary>
    public void UpdateInfo(Prize prize, bool isPreview)
    {
        throw new System.NotImplementedException("rewards, issue 9");
    }

    /// <summary>
    /// Turns the card over to reveal its prize.
    /// </summary>
    public void ShowAnimated()
    {
        throw new System.NotImplementedException("rewards, issue 9");
    }
}
