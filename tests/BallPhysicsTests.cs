/*
 * Checks BallPhysics.PredictBallState, which carries a ball's position and velocity forward over a
 * time, against hand-worked results to within 1 mm.
 */
using UnityEngine;
using Xunit;

public class BallPhysicsTests
{
    static void Predict(Vector3 pos, Vector3 vel, float time, out Vector3 futurePos, out Vector3 futureVel)
    {
        Singleton<BallPhysics>.Instance.PredictBallState(pos, vel, time, out futurePos, out futureVel);
    }

    internal static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void BallOnTheGroundSlidesToAStop()
    {
        Vector3 pos, vel;
        Predict(new Vector3(1, 0, 1), new Vector3(0, 0, 2), 1f, out pos, out vel);
        Near(new Vector3(1, 0, 1.5f), pos);
        Near(Vector3.zero, vel);
    }

    [Fact]
    public void DroppedBallLandsAndBouncesWithAttenuatedSpeed()
    {
        Vector3 pos, vel;
        // 4.9 m is what a fall under 9.8 m/s² covers in 1 s, so the ball lands at the end of the
        // step; 5.88 upward is 0.6 of the 9.8 m/s impact speed.
        Predict(new Vector3(0, 4.9f, 0), Vector3.zero, 1f, out pos, out vel);
        Near(Vector3.zero, pos);
        Near(new Vector3(0, 5.88f, 0), vel);
    }

    [Fact]
    public void LobRisesFallsUnderAirFrictionAndLosesPaceOnTheBounce()
    {
        Vector3 pos, vel;
        Predict(Vector3.zero, new Vector3(2, 4.9f, 0), 1f, out pos, out vel);
        // Up and down under gravity takes the whole second; the ball covers 1.9 m rather than 2 m
        // as air friction slows it, and 2.94 upward is 0.6 of the 4.9 m/s landing speed, the same
        // factor as the dropped ball.
        Near(new Vector3(1.9f, 0, 0), pos);
        Near(new Vector3(1.62f, 2.94f, 0), vel);
    }
}
