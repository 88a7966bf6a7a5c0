// Stand-in for NGUI's UIPanel: groups the widgets below it, holding an alpha and a depth.
using UnityEngine;

public class UIPanel : UIRect
{
    protected float mAlpha = 1f;
    protected int mDepth;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }
}
