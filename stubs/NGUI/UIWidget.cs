// Stand-in for NGUI's UIWidget: a drawable rectangle holding its color, alpha, depth and size.
using UnityEngine;

public class UIWidget : UIRect
{
    protected Color mColor = Color.white;
    protected int mDepth;
    protected int mWidth = 100;
    protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>
    /// Any value is stored here, unlike NGUI, which keeps the width at least minWidth.
    /// </summary>
    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }
}
