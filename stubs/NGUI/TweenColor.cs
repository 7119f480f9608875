// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object (or below it).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget mWidget;

    /// <summary>
    /// Only widgets are found here, while NGUI's TweenColor also colours a SpriteRenderer, a
    /// Renderer's material or a Light.
    /// </summary>
    UIWidget cachedWidget
    {
        get
        {
            if (mWidget == null)
            {
                mWidget = GetComponent<UIWidget>();
                if (mWidget == null)
                {
                    mWidget = GetComponentInChildren<UIWidget>();
                }
            }
            return mWidget;
        }
    }

    public Color value
    {
        get => cachedWidget != null ? cachedWidget.color : Color.black;
        set
        {
            if (cachedWidget != null)
            {
                cachedWidget.color = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Color.Lerp(from, to, factor);
}
