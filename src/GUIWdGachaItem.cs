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
    public GUIWdInfoReward infoReward;

    /// <summary>
    /// Set on the cards of prizes won, as opposed to the cards of the preview strip.
    /// </summary>
    public bool isReward;

    public ItemState currentState;

    private Prize prize;

    /// <summary>
    /// Shows the prize; isPreview is set for the cards of the moving strip of possible prizes, which
    /// are face up. A prize card starts face down.
    /// </summary>
    public void UpdateInfo(Prize prize, bool isPreview)
    {
        this.prize = prize;
        infoReward.UpdateItem(prize);
        currentState = isPreview ? ItemState.SHOWN : ItemState.INIT;
        tweenRotationDown.ResetToBeginning();
    }

    /// <summary>
    /// Turns the card over, gives its prize, and moves the reveal on to the next card.
    /// </summary>
    public void ShowAnimated()
    {
        if (currentState != ItemState.INIT)
        {
            return;
        }
        currentState = ItemState.SHOWN;
        tweenRotationDown.PlayForward();
        boxCollider.enabled = false;
        NGUITools.SetActive(spShadowFaceDown.gameObject, false);
        prize.Give();
        if (OnGachaOpen != null)
        {
            OnGachaOpen();
        }
        GachaController.instance.CenterCard(this);
    }

    /// <summary>
    /// A tap on the centred card turns it over.
    /// </summary>
    void OnClick()
    {
        ShowAnimated();
    }

    /// <summary>
    /// A preview card leaves the strip once half a card past the edge of the panel's clip region.
    /// </summary>
    void Update()
    {
        if (isReward)
        {
            return;
        }
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        float x = transform.position.x;
        float limit = (panel.baseClipRegion.z + separationMarginRight.transform.position.x - x) / 2f;
        float offset = x - (panel.transform.position.x + panel.baseClipRegion.x + panel.clipOffset.x);
        if (offset < -limit && OnGachaLimitedReachedLeft != null)
        {
            OnGachaLimitedReachedLeft(this);
        }
        else if (offset > limit && OnGachaLimitedReachedRight != null)
        {
            OnGachaLimitedReachedRight(this);
        }
    }
}
