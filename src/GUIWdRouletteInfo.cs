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

    /// <summary>
    /// Shows the prize; a winner tile raises OnRouletteCenterPrizeReached when it reaches center.
    /// </summary>
    public void UpdateInfo(Prize prize, bool winner, UIWidget center)
    {
        throw new System.NotImplementedException("rewards, issue 9");
    }
}
