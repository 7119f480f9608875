// Stand-in for NGUI's UIWidget: holds its colour, alpha, size, depth, pivot, material and texture; draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;
    [SerializeField] protected Material mMat;
    [SerializeField] protected Texture mTex;

    [System.NonSerialized]
    public UIGeometry geometry = new UIGeometry();

    public Color color
    {
        get => mColor;
        set => mColor = value;
    }

    public override float alpha
    {
        get => mColor.a;
        set => mColor.a = value;
    }

    public Pivot pivot
    {
        get => mPivot;
        set => mPivot = value;
    }

    public int width
    {
        get => mWidth;
        // Any value is stored here, even zero or negative, unlike NGUI's UIWidget, which raises it
        // to its minWidth.
        set => mWidth = value;
    }

    public int height
    {
        get => mHeight;
        set => mHeight = value;
    }

    public int depth
    {
        get => mDepth;
        set => mDepth = value;
    }

    public virtual Material material
    {
        get => mMat;
        set => mMat = value;
    }

    public virtual Texture mainTexture
    {
        get => mTex;
        set => mTex = value;
    }

    /// <summary>Offset of the pivot inside the widget, (0,0) at bottom-left to (1,1) at top-right.</summary>
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    /// <summary>Centre of the widget's rectangle in the transform's local space.</summary>
    public Vector3 localCenter
    {
        get
        {
            Vector2 po = pivotOffset;
            return new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight, 0f);
        }
    }

    public Vector3 worldCenter => transform.TransformPoint(localCenter);
}
