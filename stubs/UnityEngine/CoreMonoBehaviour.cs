// Stand-in for UnityEngine's MonoBehaviour: script lifecycle state and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;
        internal bool m_Started;
        internal Action m_Update;
        internal Action m_LateUpdate;
        internal Action m_FixedUpdate;
        internal Action m_OnGUI;
        internal bool m_LoopResolved;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = Messages.Call(this, methodName, value, true);
            IEnumerator routine = result as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + name);
                return null;
            }
            return Scheduler.Start(this, routine, methodName);
        }

        /// <summary>
        /// Only this IEnumerator overload is in this class; Unity's MonoBehaviour also has
        /// StopCoroutine(string) and StopCoroutine(Coroutine).
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            Scheduler.Stop(this, c => c.m_Routine == routine);
        }

        public void StopAllCoroutines()
        {
            Scheduler.Stop(this, c => true);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            NextFrame,
            Seconds,
            FixedUpdate,
            EndOfFrame,
            Until
        }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal Wait m_Wait;
        internal float m_ResumeTime;
        internal Func<bool> m_Ready;
        internal int m_StepFrame;

        internal Coroutine()
        {
        }
    }

    // Runs the coroutines of every behaviour in the phases of the frame.
    internal static class Scheduler
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static void Clear()
        {
            foreach (Coroutine c in s_Running)
            {
                c.m_Done = true;
            }
            s_Running.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (owner.m_GameObject == null ? "" : owner.name) + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_Routine = routine;
            s_Running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Owner == (object)owner && !c.m_Done && match(c))
                {
                    c.m_Done = true;
                    s_Running.Remove(c);
                }
            }
        }

        internal static void StopAllOf(MonoBehaviour owner)
        {
            Stop(owner, c => true);
        }

        // Advances the routine to its next yield and records what it waits for.
        private static void Step(Coroutine c)
        {
            c.m_StepFrame = Time.frameCount;
            object current;
            try
            {
                if (!c.m_Routine.MoveNext())
                {
                    Finish(c);
                    return;
                }
                current = c.m_Routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(c);
                return;
            }
            if (c.m_Done)
            {
                return;
            }
            c.m_Ready = null;
            if (current == null)
            {
                c.m_Wait = Coroutine.Wait.NextFrame;
            }
            else if (current is WaitForSeconds)
            {
                c.m_Wait = Coroutine.Wait.Seconds;
                c.m_ResumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
            }
            else if (current is WaitForFixedUpdate)
            {
                c.m_Wait = Coroutine.Wait.FixedUpdate;
            }
            else if (current is WaitForEndOfFrame)
            {
                c.m_Wait = Coroutine.Wait.EndOfFrame;
            }
            else if (current is Coroutine)
            {
                Coroutine inner = (Coroutine)current;
                c.m_Wait = Coroutine.Wait.Until;
                c.m_Ready = () => inner.m_Done;
            }
            else if (current is WWW)
            {
                WWW www = (WWW)current;
                c.m_Wait = Coroutine.Wait.Until;
                c.m_Ready = () => www.isDone;
            }
            else if (current is AsyncOperation)
            {
                AsyncOperation op = (AsyncOperation)current;
                c.m_Wait = Coroutine.Wait.Until;
                c.m_Ready = () => op.isDone;
            }
            else if (current is CustomYieldInstruction)
            {
                CustomYieldInstruction y = (CustomYieldInstruction)current;
                c.m_Wait = Coroutine.Wait.Until;
                c.m_Ready = () => !y.keepWaiting;
            }
            else if (current is IEnumerator)
            {
                Coroutine inner = Start(c.m_Owner, (IEnumerator)current, null);
                c.m_Wait = Coroutine.Wait.Until;
                c.m_Ready = () => inner == null || inner.m_Done;
            }
            else
            {
                c.m_Wait = Coroutine.Wait.NextFrame;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Running.Remove(c);
        }

        private static void Resume(Coroutine.Wait phase)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done || c.m_Owner.m_Destroyed)
                {
                    continue;
                }
                bool ready;
                switch (c.m_Wait)
                {
                    case Coroutine.Wait.NextFrame:
                        ready = phase == Coroutine.Wait.NextFrame && c.m_StepFrame < Time.frameCount;
                        break;
                    case Coroutine.Wait.Seconds:
                        ready = phase == Coroutine.Wait.NextFrame && c.m_StepFrame < Time.frameCount && Time.time >= c.m_ResumeTime;
                        break;
                    case Coroutine.Wait.Until:
                        ready = phase == Coroutine.Wait.NextFrame && c.m_StepFrame < Time.frameCount && c.m_Ready();
                        break;
                    default:
                        ready = c.m_Wait == phase;
                        break;
                }
                if (ready)
                {
                    Step(c);
                }
            }
        }

        internal static void ResumeUpdatePhase()
        {
            Resume(Coroutine.Wait.NextFrame);
        }

        internal static void ResumeFixedPhase()
        {
            Resume(Coroutine.Wait.FixedUpdate);
        }

        internal static void ResumeEndOfFramePhase()
        {
            Resume(Coroutine.Wait.EndOfFrame);
        }
    }
}
