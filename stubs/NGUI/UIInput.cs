// Stand-in for NGUI's UIInput: an editable text field holding its value and showing it on its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;

    protected string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null)
            {
                label.text = mValue;
            }
        }
    }
}
