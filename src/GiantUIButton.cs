/*
 * Button with a click cooldown and press skins. Awake attaches a UIButtonSpriteSkin when a Btn1_p
 * child exists. OnPress swaps between the normal and pressed sprites. OnClick runs FreezeBtn,
 * which ignores further clicks for CoolTime seconds.
 */
using UnityEngine;
using System.Collections;

public class GiantUIButton : BaseUIButton
{
    public float CoolTime = 0.2f;

    protected bool EnableClick = true;

    private UIButtonSpriteSkin spriteskin;

    protected override void	Awake()	{
        if (UIButtonSpriteSkin.CheckSupport(transform))
        {

            spriteskin = gameObject.AddComponent<UIButtonSpriteSkin>();    
        }
    }

    /// <summary>
    /// Deactivating the object stops its coroutines, so this resets EnableClick in case FreezeBtn
    /// was cut off mid-cooldown.
    /// </summary>
    void OnEnable()
    {
        EnableClick = true;
    }

    protected override void OnDragEnd()
    {
        base.OnDragEnd();
    }

    protected void OnClickSound()
    {
    }

    protected override void OnClick()
    {
        if (EnableClick && onClick != null)
        {
            // With CoolTime 0.2, a click at t=0 blocks clicks until about t=0.2. A value of 0 or
            // less gives no cooldown. StopAllCoroutines also ends any other coroutine running on
            // this component.
            if (CoolTime > 0 && EnableClick)
            {
                StopAllCoroutines();
                StartCoroutine(FreezeBtn());
            }
            onClick(this);
        }
    }

    protected override void OnPress(bool isPress)
    {
        // Handlers see the press before the skin changes.
        base.OnPress(isPress);

        if (isPress)
        {
            if (spriteskin != null)
            {
                spriteskin.setDown();
            }
        }
        else
        {
            if (spriteskin != null)
            {
                spriteskin.setNormal();
            }
        }

    }

    protected override void OnHover(bool isHover)
    {
        base.OnHover(isHover);
    }

    IEnumerator FreezeBtn()
    {
        EnableClick = false;
        yield return new WaitForSeconds(CoolTime);
        EnableClick = true;
    }

}
