// Stand-in for NGUI's EventDelegate: a callback (or a target's method by name) kept in lists and run in order.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot;

    private MonoBehaviour mTarget;
    private string mMethodName;
    private Callback mCallback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mCallback = null; }
    }

    public void Set(Callback call)
    {
        mCallback = call;
        if (call != null)
        {
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
        }
        else
        {
            mTarget = null;
            mMethodName = null;
        }
    }

    public bool Execute()
    {
        if (mCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
            if (method != null)
            {
                mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, method);
            }
        }
        if (mCallback == null)
        {
            return false;
        }
        MonoBehaviour owner = mCallback.Target as MonoBehaviour;
        if (!ReferenceEquals(owner, null) && owner == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        Callback call = obj as Callback;
        if (call != null)
        {
            return mCallback != null ? mCallback.Equals(call) : (ReferenceEquals(call.Target, mTarget) && call.Method.Name == mMethodName);
        }
        EventDelegate del = obj as EventDelegate;
        if (del != null)
        {
            if (mCallback != null && del.mCallback != null)
            {
                return mCallback.Equals(del.mCallback);
            }
            return ReferenceEquals(mTarget, del.mTarget) && mMethodName == del.mMethodName;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return mMethodName == null ? 0 : mMethodName.GetHashCode();
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        int i = 0;
        while (i < list.Count)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count)
                {
                    break;
                }
                if (list[i] != del)
                {
                    continue;
                }
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            i++;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(callback))
            {
                return existing;
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    private static MethodInfo FindMethod(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            // Only a parameterless instance method returning void is bound, searched from the
            // target's own type through its base types. NGUI's EventDelegate also binds methods
            // that take parameters, filling them from its parameter list.
            MethodInfo method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (method != null && method.ReturnType == typeof(void))
            {
                return method;
            }
        }
        return null;
    }
}
