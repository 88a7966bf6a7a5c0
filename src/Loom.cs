/*
 * Runs actions queued from any thread on Unity's main thread, either on the next frame or after a
 * delay, and hands background work to the .NET thread pool. A single Loom component is created
 * lazily and reached through Current; its Update drains the main-thread queue, the due delayed
 * items, at most one async job and one OneActionQueue item per frame. Callers usually pair
 * RunAsync with QueueOnMainThread: heavy work runs on a worker and the result is posted back for
 * Unity API calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
    /// <summary>
    /// Cap on concurrent thread-pool jobs; numThreads is the live count, raised in Update and
    /// lowered in RunAction.
    /// </summary>
    public static int maxThreads = 1;
    static int numThreads;

    private static Loom _current;

    public static Loom Current
    {
        get
        {
            Initialize();
            return _current;
        }
    }

    void Awake()
    {
        _current = this;
        initialized = true;
        frameTime = Time.time;
    }

    static bool initialized;

    /// <summary>
    /// Outside play mode nothing is created, so Current returns null there.
    /// </summary>
    public static void Initialize()
    {
        if (!initialized)
        {
            if (!Application.isPlaying)
                return;
            initialized = true;
            var g = new GameObject("Loom");
            _current = g.AddComponent<Loom>();

            ThreadPool.SetMaxThreads(20, 20);
            ThreadPool.SetMinThreads(10, 10);
        }
    }

    public struct DelayedQueueItem
    {
        public float time;
        public Action action;
    }

    private int count;
    /// <summary>
    /// Delayed items hold an absolute due time, the frame's Time.time plus the requested delay.
    /// The engine's clock can be read only on the main thread, so Awake and Update keep the
    /// frame's time in frameTime for callers on other threads.
    /// </summary>
    static float frameTime;

    private List<DelayedQueueItem> _delayed = new List<DelayedQueueItem>();

    private List<DelayedQueueItem> _currentDelayed = new List<DelayedQueueItem>();

    private Queue<Action> _actions = new Queue<Action>();

    private Queue<Action> AsyncActions = new Queue<Action>();

    private Queue<Action> OneActionQueue = new Queue<Action>();

    public static void QueueOnMainThread(Action action)
    {
        QueueOnMainThread(action, 0f);
    }
    public static void QueueOnMainThread(Action action, float time)
    {
        if (time > 0)
        {
            lock (Current._delayed)
            {
                Current._delayed.Add(new DelayedQueueItem { time = frameTime + time, action = action });
            }
            return;
        }
        lock (Current._actions)
        {
            Current._actions.Enqueue(action);
        }

    }

    public static void RunAsync(Action a)
    {
        Initialize();
        lock (Current.AsyncActions)
        {
            Current.AsyncActions.Enqueue(a);
        }
    }

    /// <summary>
    /// Exceptions from the job are swallowed, and the finally block always releases the thread
    /// slot.
    /// </summary>
    private static void RunAction(object action)
    {
        try
        {
            ((Action)action)();
        }
        catch
        {
        }
        finally
        {
            Interlocked.Decrement(ref numThreads);
        }
    }

    /// <summary>
    /// Only the immediate and delayed queues are emptied; pending async and one-shot actions
    /// survive.
    /// </summary>
    public static void Clear()
    {
        if (_current != null)
        {
            lock (_current._actions)
            {
                _current._actions.Clear();
            }
            lock (_current._delayed)
            {
                _current._delayed.Clear();
            }
        }
    }

    void OnDisable()
    {
        if (_current == this)
        {
            initialized = false;
            _current = null;
        }
    }

    public static void QueueOnOneAction(Action ac)
    {
        Initialize();
        if (Current != null)
        {
            lock (Current.OneActionQueue)
            {
                Current.OneActionQueue.Enqueue(ac);
            }
        }
    }

    void Update()
    {
        frameTime = Time.time;
        if (_actions.Count > 0)
        {
            // The lock is held while the actions run, and count is fixed first, so anything they
            // enqueue waits for the next frame.
            lock (_actions)
            {
                count = _actions.Count;
                while (count-- > 0)
                {
                    _actions.Dequeue()();
                }
            }
        }
        if (_delayed.Count > 0)
        {

            lock (_delayed)
            {
                _currentDelayed.Clear();
                count = _delayed.Count;
                // The loop walks backward so RemoveAt keeps the remaining indices valid. Due items
                // are gathered in reverse and run in reverse again, which restores their queue
                // order: [A,B,C] is gathered as C,B,A and runs A,B,C.
                while (count-- > 0)
                {
                    if (_delayed[count].time <= Time.time)
                    {
                        _currentDelayed.Add(_delayed[count]);
                        _delayed.RemoveAt(count);
                    }
                }
                count = _currentDelayed.Count;
                while (count-- > 0)
                {
                    _currentDelayed[count].action();
                }
            }
        }
        // Starts at most one job per frame, and only while fewer than maxThreads are running.
        if (AsyncActions.Count > 0 && numThreads < maxThreads)
        {
            Interlocked.Increment(ref numThreads);
            lock (AsyncActions)
            {
                ThreadPool.QueueUserWorkItem(RunAction, AsyncActions.Dequeue());
            }
        }
        if (OneActionQueue.Count > 0)
        {
            Action one;
            lock (OneActionQueue)
            {
                one = OneActionQueue.Dequeue();
            }
            one();
        }
    }
}
