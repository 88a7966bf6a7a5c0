// Stand-in for LeanTween: delayed calls that fire after their delay, driven by a hidden MonoBehaviour's Update, and can be cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal readonly float Delay;
    internal readonly Action OnComplete;
    internal float Elapsed;
    internal bool Cancelled;

    internal LTDescr(float delay, Action onComplete)
    {
        Delay = delay;
        OnComplete = onComplete;
    }

    public void cancel()
    {
        Cancelled = true;
    }
}

public class LeanTween
{
    private static readonly List<LTDescr> s_pending = new List<LTDescr>();
    private static LeanTweenRunner s_runner;

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        EnsureRunner();
        LTDescr descr = new LTDescr(delayTime, callback);
        s_pending.Add(descr);
        return descr;
    }

    private static void EnsureRunner()
    {
        if (s_runner != null)
        {
            return;
        }
        // The runner was never made, or was destroyed (engine reset): calls left from then are dropped.
        s_pending.Clear();
        GameObject go = new GameObject("~LeanTween");
        UnityEngine.Object.DontDestroyOnLoad(go);
        s_runner = go.AddComponent<LeanTweenRunner>();
    }

    internal static void Tick(float deltaTime)
    {
        foreach (LTDescr descr in s_pending.ToArray())
        {
            if (descr.Cancelled)
            {
                s_pending.Remove(descr);
                continue;
            }
            descr.Elapsed += deltaTime;
            if (descr.Elapsed >= descr.Delay)
            {
                s_pending.Remove(descr);
                if (descr.OnComplete != null)
                {
                    descr.OnComplete();
                }
            }
        }
    }
}

// The hidden object whose Update drives the delayed calls each frame.
internal class LeanTweenRunner : MonoBehaviour
{
    private void Update()
    {
        LeanTween.Tick(Time.deltaTime);
    }
}
