// Stand-in for NGUI's UILabel: a widget holding its text.
using UnityEngine;

public class UILabel : UIWidget
{
    protected string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
