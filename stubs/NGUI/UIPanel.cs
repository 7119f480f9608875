// Stand-in for NGUI's UIPanel: holds its alpha, depth and clipping (kind, region and offset); clips and draws nothing.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get => mAlpha;
        set => mAlpha = Mathf.Clamp01(value);
    }

    public int depth
    {
        get => mDepth;
        set => mDepth = value;
    }

    public UIDrawCall.Clipping clipping
    {
        get => mClipping;
        set => mClipping = value;
    }

    /// <summary>Centre (x, y) and size (z, w) of the clip region, before the offset.</summary>
    public Vector4 baseClipRegion
    {
        get => mClipRange;
        set => mClipRange = value;
    }

    /// <summary>Moves the clip region; a scroll moves the panel's transform and this by the opposite amount.</summary>
    public Vector2 clipOffset
    {
        get => mClipOffset;
        set => mClipOffset = value;
    }
}
