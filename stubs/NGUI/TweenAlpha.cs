// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIRect mRect;
    private float mValue = 1f;

    public float value
    {
        get
        {
            UIRect rect = cachedRect;
            // Without a UIRect on the object, this stub only stores the value. NGUI's TweenAlpha
            // also fades a SpriteRenderer found on the object.
            return rect != null ? rect.alpha : mValue;
        }
        set
        {
            mValue = value;
            UIRect rect = cachedRect;
            if (rect != null)
            {
                rect.alpha = value;
            }
        }
    }

    private UIRect cachedRect
    {
        get
        {
            if (mRect == null || mRect.gameObject != gameObject)
            {
                mRect = GetComponent<UIRect>();
            }
            return mRect;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
