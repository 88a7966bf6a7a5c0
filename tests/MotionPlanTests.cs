/*
 * Checks MotionPlanner's locomotion plans by predicting position and velocity at chosen absolute
 * times. Plan builds a one-motion plan starting at 10 s for the Walker stub, then overwrites that
 * motion's start point, facing and velocity, so each prediction is traced from the origin. The
 * expected values follow from constant-acceleration arithmetic with the stub's 2 m/s² limits.
 */
using GCore;
using RennoTro;
using UnityEngine;
using Xunit;

public class MotionPlanTests
{
    // A player standing at the origin, facing +z, speeding up and slowing down at 2 m/s².
    class Walker : IPlayer
    {
        public Vector3 GetPosition() { return Vector3.zero; }
        public Vector3 GetFacing() { return Vector3.forward; }
        public Vector3 GetVelocity() { return Vector3.zero; }
        public float GetMaxSpeedWhileTurning(float turningAngle) { return 7f; }
        public float GetMaxAcceleration(float speed) { return 2f; }
        public float GetMaxTurningAngularSpeed(float speed) { return 7f; }
        public float GetMaxDeacceleration(float speed) { return -2f; }
    }

    static MotionPlan Plan(MotionTypeConst.MotionType type, Vector3 startVelocity, Vector3 endPosition, Vector3 endVelocity)
    {
        // TimeAbs(10f) is the plan's start, so the times 11 to 14 used below are 1 to 4 s into the
        // plan.
        MotionPlan plan = new MotionPlanner().GetLocomotionPlan(new TimeAbs(10f), new Walker(), type, endPosition, Vector3.forward, endVelocity);
        plan.GetMotion(0).SetStartSpatialAttribute(Vector3.zero, Vector3.forward, startVelocity);
        return plan;
    }

    [Fact]
    public void ALaterMotionOfAPlanRunsFromItsOwnStart()
    {
        MotionPlan plan = Plan(MotionTypeConst.MotionType.LINEAR_LERP, Vector3.zero, new Vector3(2, 0, 0), Vector3.zero);
        plan.GetMotion(0).SetDuration(2f);
        MotionState second = Plan(MotionTypeConst.MotionType.LINEAR_LERP, Vector3.zero, new Vector3(2, 0, 4), Vector3.zero).GetMotion(0);
        second.SetStartSpatialAttribute(new Vector3(2, 0, 0), Vector3.forward, Vector3.zero);
        second.SetDuration(2f);
        // The first motion runs from 10 to 12 s, from the origin to (2,0,0); the added one then
        // runs from 12 to 14 s, from its own start (2,0,0) to (2,0,4).
        plan.AddMotion(second);

        SpatialAttributes attr;
        // At 11 s the first lerp is 1 of its 2 s in, so it is halfway to (2,0,0).
        Assert.True(plan.PredictMotion(out attr, new TimeAbs(11f)));
        BallPhysicsTests.Near(new Vector3(1, 0, 0), attr.position);
        Assert.True(plan.PredictMotion(out attr, new TimeAbs(13f)));
        BallPhysicsTests.Near(new Vector3(2, 0, 2), attr.position); // halfway through the second motion
    }

    [Fact]
    public void AStartVelocityAgainstTheTravelIsFirstSlowedToZero()
    {
        // From 2 m/s backwards to 4 m/s forwards: 1 s slowing to a stop, then 2 s speeding up.
        MotionPlan plan = Plan(MotionTypeConst.MotionType.LINEAR_MOVE_WITH_TURNING_SIM, new Vector3(0, 0, -2), new Vector3(0, 0, 8), new Vector3(0, 0, 4));

        SpatialAttributes attr;
        // At 0.5 s: z = -2*0.5 + 0.5*2*0.5² = -0.75 and v = -2 + 2*0.5 = -1.
        plan.PredictMotion(out attr, new TimeAbs(10.5f));
        BallPhysicsTests.Near(new Vector3(0, 0, -0.75f), attr.position);
        BallPhysicsTests.Near(new Vector3(0, 0, -1), attr.velocity);
        // The stop comes at 1 s at z = -1; one second of speeding up adds 0.5*2*1² = 1, giving z =
        // 0 and v = 2.
        plan.PredictMotion(out attr, new TimeAbs(12f));
        BallPhysicsTests.Near(Vector3.zero, attr.position);
        BallPhysicsTests.Near(new Vector3(0, 0, 2), attr.velocity);
        // Speeding up ends at 3 s with v = 4 and z = -1 + 0.5*2*2² = 3; one more second at 4 m/s
        // gives z = 7.
        plan.PredictMotion(out attr, new TimeAbs(14f));
        BallPhysicsTests.Near(new Vector3(0, 0, 7), attr.position);
        BallPhysicsTests.Near(new Vector3(0, 0, 4), attr.velocity);
    }
}
