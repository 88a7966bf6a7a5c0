/*
 * Tests small core helpers: TimeAbs and TimeRel comparisons with a number on the left, digit
 * grouping of negative numbers in GameUtil.NumberProcess, and Loom's queues. In the Loom test, two
 * threads flood QueueOnOneAction and RunAsync while the test pumps frames. Every queued item must
 * then have run exactly once.
 */
using System;
using System.Threading;
using GCore;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void TimeComparisonsReadTheSameWithTheNumberOnEitherSide()
    {
        TimeAbs abs = new TimeAbs(2f);
        TimeRel rel = new TimeRel(2f);
        long micros = 1000000;
        // A long is read as microseconds and a float as seconds: 1,000,000 µs is 1 s, below the 2
        // s held, and 3 s is above it.
        Assert.True(micros < abs && micros <= abs && !(micros > abs) && !(micros >= abs));
        Assert.True(micros < rel && micros <= rel && !(micros > rel) && !(micros >= rel));
        Assert.True(3f > abs && 3f >= abs && !(3f < abs) && !(3f <= abs));
        Assert.True(3f > rel && 3f >= rel && !(3f < rel) && !(3f <= rel));
    }

    [Fact]
    public void NegativeNumbersGetSeparatorsBetweenDigitsOnly()
    {
        Assert.Equal("-123", GameUtil.NumberProcess(-123));
        Assert.Equal("-123,456", GameUtil.NumberProcess(-123456));
        Assert.Equal("-1,234", GameUtil.NumberProcess(-1234));
        Assert.Equal("1,234,567", GameUtil.NumberProcess(1234567));
    }

    // Loom runs what other threads queue on the main thread; its object can go with a scene.
    [Fact]
    public void LoomTakesWorkFromOtherThreadsAndComesBackAfterItsObjectIsDestroyed()
    {
        EngineHost.Reset();
        int ran = 0;
        Loom.QueueOnMainThread(() => ran++);
        EngineHost.Frame(0.1f);
        // Destroying Loom's object must not lose later work: the action queued afterwards still
        // runs, which brings ran to 2.
        UnityEngine.Object.Destroy(Loom.Current.gameObject);
        EngineHost.Frame(0.1f);
        Loom.QueueOnMainThread(() => ran++);
        EngineHost.Frame(0.1f);
        Assert.Equal(2, ran);

        const int each = 100000;
        int oneShots = 0, jobs = 0;
        Thread[] workers = new Thread[2];
        // Both workers wait on this event and are released together, so their queuing overlaps.
        ManualResetEvent start = new ManualResetEvent(false);
        for (int w = 0; w < workers.Length; w++)
        {
            workers[w] = new Thread(() =>
            {
                start.WaitOne();
                try
                {
                    for (int i = 0; i < each; i++)
                    {
                        Loom.QueueOnOneAction(() => oneShots++);
                        Loom.RunAsync(() => Interlocked.Increment(ref jobs));
                    }
                }
                catch (Exception)
                {
                    // a queue broken by the race throws here; the counts below show it
                }
            });
            workers[w].Start();
        }
        start.Set();
        int maxThreads = Loom.maxThreads;
        Loom.maxThreads = 1000;
        try
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            // Frames of 1 ms pump the queues until both counts reach 200,000 (two workers times
            // 100,000) or 60 s pass; the counts are then compared exactly.
            while ((oneShots < 2 * each || jobs < 2 * each) && clock.Elapsed.TotalSeconds < 60)
            {
                EngineHost.Frame(0.001f);
            }
        }
        finally
        {
            Loom.maxThreads = maxThreads;
            EngineHost.Reset();
        }
        Assert.Equal(2 * each, oneShots);
        Assert.Equal(2 * each, jobs);
    }
}
