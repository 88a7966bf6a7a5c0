// Stand-in for NGUI's UIPlayTween: plays the tweens of a target (its own object by default) of one group, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens start only when Play is called here, unlike NGUI, whose UIPlayTween also plays by itself
/// on its trigger, a click by default.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public enum Direction
    {
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay,
    }

    public enum DisableCondition
    {
        DoNotDisable = 0,
    }

    public static UIPlayTween current;

    public GameObject tweenTarget;
    public int tweenGroup;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public bool resetIfDisabled;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public bool includeChildren;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private int mActive;
    private GameObject mTarget;
    private int mDirection;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy)
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay)
            {
                return;
            }
            go.SetActive(true);
            for (Transform t = go.transform.parent; t != null && !go.activeInHierarchy; t = t.parent)
            {
                t.gameObject.SetActive(true);
            }
        }

        int dir = forward ? (int)playDirection : -(int)playDirection;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        mTarget = go;
        mDirection = dir;
        mActive = 0;
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup)
            {
                continue;
            }
            bool wasEnabled = tw.enabled;
            mActive++;
            EventDelegate.Add(tw.onFinished, OnTweenFinished, true);
            if (dir == 0)
            {
                tw.Toggle();
                continue;
            }
            if (resetOnPlay || (resetIfDisabled && !wasEnabled))
            {
                tw.Play(dir > 0);
                tw.ResetToBeginning();
            }
            tw.Play(dir > 0);
        }
    }

    private void OnTweenFinished()
    {
        if (--mActive > 0)
        {
            return;
        }
        mActive = 0;
        UIPlayTween before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
        }
        finally
        {
            current = before;
        }
        if (mTarget != null && disableWhenFinished != DisableCondition.DoNotDisable && (int)disableWhenFinished == mDirection)
        {
            mTarget.SetActive(false);
        }
    }
}
