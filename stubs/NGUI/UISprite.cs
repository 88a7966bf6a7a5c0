// Stand-in for NGUI's UISprite: a widget naming one sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    protected UIAtlas mAtlas;
    protected string mSpriteName = "";

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}
