// Stand-in for Unity's script messaging: finds message methods (Awake, Update, OnClick, …) by reflection, private ones included, and runs the script lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_Cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        // Methods of that name taking at most one parameter, most derived first.
        private static MethodInfo[] Find(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (s_Cache.TryGetValue(key, out found))
            {
                return found;
            }
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        list.Add(m);
                    }
                }
            }
            found = list.ToArray();
            s_Cache[key] = found;
            return found;
        }

        private static MethodInfo Pick(MethodInfo[] methods, object value)
        {
            MethodInfo zero = null;
            MethodInfo one = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    if (zero == null)
                    {
                        zero = m;
                    }
                }
                else if (one == null)
                {
                    Type pt = ps[0].ParameterType;
                    if (value == null ? !pt.IsValueType || ps[0].IsOptional : pt.IsInstanceOfType(value))
                    {
                        one = m;
                    }
                }
            }
            if (value != null)
            {
                return one ?? zero;
            }
            return zero ?? one;
        }

        // Calls the named method on one component; exceptions are logged as Unity does.
        internal static object Call(Component target, string name, object value, bool wantResult)
        {
            MethodInfo m = Pick(Find(target.GetType(), name), value);
            if (m == null)
            {
                if (wantResult)
                {
                    return null;
                }
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            return Invoke(target, m, value);
        }

        private static object Invoke(Component target, MethodInfo m, object value)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new object[] { value ?? (ps[0].IsOptional ? ps[0].DefaultValue : null) };
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static bool SendToObject(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = Pick(Find(c.GetType(), name), value);
                if (m == null)
                {
                    continue;
                }
                received = true;
                object result = Invoke(c, m, value);
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    Scheduler.Start((MonoBehaviour)c, routine, null);
                }
            }
            return received;
        }

        // Runs a lifecycle message; one returning IEnumerator (e.g. IEnumerator Start) runs as a coroutine.
        internal static void Lifecycle(MonoBehaviour b, string name)
        {
            MethodInfo[] methods = Find(b.GetType(), name);
            MethodInfo m = null;
            foreach (MethodInfo mi in methods)
            {
                if (mi.GetParameters().Length == 0)
                {
                    m = mi;
                    break;
                }
            }
            if (m == null)
            {
                return;
            }
            // Unlike Unity, where Awake cannot act as a coroutine, an Awake returning IEnumerator
            // is started as one here, as is any other lifecycle message passed in that returns
            // IEnumerator.
            IEnumerator routine = Invoke(b, m, null) as IEnumerator;
            if (routine != null)
            {
                Scheduler.Start(b, routine, null);
            }
        }

        internal static Action LoopDelegate(MonoBehaviour b, string name)
        {
            foreach (MethodInfo m in Find(b.GetType(), name))
            {
                if (m.GetParameters().Length == 0 && m.ReturnType == typeof(void))
                {
                    return (Action)Delegate.CreateDelegate(typeof(Action), b, m);
                }
            }
            return null;
        }
    }

    // The Awake/OnEnable/Start/OnDisable/OnDestroy rules.
    internal static class Lifecycle
    {
        internal static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                Activate(b);
            }
        }

        private static void Activate(MonoBehaviour b)
        {
            if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Messages.Lifecycle(b, "Awake");
            }
            if (b.m_Enabled && !b.m_OnEnableCalled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
            {
                b.m_OnEnableCalled = true;
                Messages.Lifecycle(b, "OnEnable");
                if (!b.m_Started && !s_PendingStart.Contains(b))
                {
                    s_PendingStart.Add(b);
                }
            }
        }

        internal static void HierarchyActivated(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                GameObject g = t.m_GameObject;
                if (g.m_Destroyed || !g.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null)
                    {
                        Activate(b);
                    }
                }
            }
        }

        internal static void HierarchyDeactivating(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                foreach (Component c in t.m_GameObject.m_Components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null)
                    {
                        continue;
                    }
                    Scheduler.StopAllOf(b);
                    if (b.m_OnEnableCalled)
                    {
                        b.m_OnEnableCalled = false;
                        Messages.Lifecycle(b, "OnDisable");
                    }
                }
            }
        }

        internal static void BehaviourEnabled(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b != null)
            {
                Activate(b);
            }
        }

        internal static void BehaviourDisabled(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b != null && b.m_OnEnableCalled)
            {
                b.m_OnEnableCalled = false;
                Messages.Lifecycle(b, "OnDisable");
            }
        }

        internal static void ComponentDestroying(Component c, bool wasActive)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null)
            {
                return;
            }
            if (b.m_OnEnableCalled)
            {
                b.m_OnEnableCalled = false;
                Messages.Lifecycle(b, "OnDisable");
            }
            Scheduler.StopAllOf(b);
            s_PendingStart.Remove(b);
            if (b.m_Awoken)
            {
                Messages.Lifecycle(b, "OnDestroy");
            }
        }

        internal static void RunPendingStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                List<MonoBehaviour> batch = new List<MonoBehaviour>(s_PendingStart);
                s_PendingStart.Clear();
                // disabled ones are queued again by OnEnable
                foreach (MonoBehaviour b in batch)
                {
                    if (b.m_Destroyed || b.m_Started)
                    {
                        continue;
                    }
                    if (!b.isActiveAndEnabled)
                    {
                        continue;
                    }
                    b.m_Started = true;
                    Messages.Lifecycle(b, "Start");
                }
            }
        }
    }
}
