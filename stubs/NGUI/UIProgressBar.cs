// Stand-in for NGUI's UIProgressBar: holds a value kept between 0 and 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
