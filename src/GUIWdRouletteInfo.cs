using UnityEngine;

/// <summary>
/// One prize tile of the roulette strip: it moves with RouletteController.OnUpdateSpeed and tells
/// when it leaves the strip on either side or its prize reaches the centre.
/// </summary>
public class GUIWdRouletteInfo : MonoBehaviour
{
    public delegate void RouletteLimitedReachedCallBack(GUIWdRouletteInfo guiWdRouletteInfo);
    public delegate void RouletteCenterPrizeReachedCallBack();

    public static event RouletteLimitedReachedCallBack OnRouletteLimitedReachedLeft;
    public static event RouletteLimitedReachedCallBack OnRouletteLimitedReachedRight;
    public static event RouletteCenterPrizeReachedCallBack OnRouletteCenterPrizeReached;

    /// <summary>
    /// Where the next tile sits on each side of this one.
    /// </summary>
    public UIWidget separationMarginLeft;
    public UIWidget separationMarginRight;

    public UISprite spPieceBorderWin;
    public GUIWdInfoReward infoReward;

    private UIWidget center;
    private bool winner;

    /// <summary>
    /// Strip widths (the width of the clipped panel) moved each second, to the left.
    /// </summary>
    private float speed;

    void OnEnable()
    {
        RouletteController.OnUpdateSpeed += OnUpdateSpeed;
    }

    void OnDisable()
    {
        RouletteController.OnUpdateSpeed -= OnUpdateSpeed;
    }

    void OnUpdateSpeed(float speed, bool preview)
    {
        this.speed = speed;
    }

    /// <summary>
    /// Shows the prize; a winner tile raises OnRouletteCenterPrizeReached when it reaches center.
    /// </summary>
    public void UpdateInfo(Prize prize, bool winner, UIWidget center)
    {
        this.winner = winner;
        this.center = center;
        infoReward.UpdateItem(prize);
        NGUITools.SetActive(spPieceBorderWin.gameObject, winner);
    }

    /// <summary>
    /// A tile leaves the strip once half a tile past the edge of the panel's clip region.
    /// </summary>
    void Update()
    {
        if (speed == 0f)
        {
            return;
        }
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        float strip = panel.baseClipRegion.z;
        transform.position += Vector3.left * speed * strip * Time.unscaledDeltaTime;

        float x = transform.position.x;
        if (winner && x <= center.transform.position.x)
        {
            winner = false;
            transform.position = new Vector3(center.transform.position.x, transform.position.y, transform.position.z);
            if (OnRouletteCenterPrizeReached != null)
            {
                OnRouletteCenterPrizeReached();
            }
            return;
        }
        float limit = (strip + separationMarginRight.transform.position.x - x) / 2f;
        float offset = x - (panel.transform.position.x + panel.baseClipRegion.x + panel.clipOffset.x);
        if (offset < -limit && OnRouletteLimitedReachedLeft != null)
        {
            OnRouletteLimitedReachedLeft(this);
        }
        else if (offset > limit && OnRouletteLimitedReachedRight != null)
        {
            OnRouletteLimitedReachedRight(this);
        }
    }
}
