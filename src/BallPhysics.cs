/*
 * Predicts where a bouncing ball will be, and its velocity, after a given time, without stepping
 * frame by frame. PredictBallState splits the start velocity into a vertical speed and a
 * horizontal speed along the flattened travel direction. It works through rise, fall and bounce
 * phases in closed form until the time is used up, then spends any horizontal time left sliding
 * under ground friction. Every call reads the singleton's tuning fields.
 */
using UnityEngine;
using System;
using GCore;

/// <summary>
/// Motion formulas:
///     s = v0*t + 1/2 * Gravity * t*t
///     v' = v0 + Gravity * t
/// </summary>
public class BallPhysics : Singleton<BallPhysics>
{
    // Y-Axis acceleration (negive in delta y direction)
    public float gravity = -9.8f ;
    // Next Y-velocity lose rate when the ball hit the ground
    public float bouncingAttenuationV = 0.6f;
    // Next X-velocity lose rate when the ball bounce
    public float bouncingAttenuationH = 0.9f;
    // X-Axis acceleration (negive in delta x direction) when slip on the ground
    public float groundFriction = -4.0f;
    // X-Axis acceleration (negive in delta x direction) in the air
    public float airFriction = -0.2f;

    public void PredictBallState(Vector3 startPos, Vector3 startVelocity, float futureTime, out Vector3 futurePos, out Vector3 futureVelocity)
    {
        futurePos = Vector3.zero;
        futureVelocity = Vector3.zero;
        // Assuming the ball won't penetrate the ground
        float currY = Mathf.Max(startPos.y, 0.0f);
        float vy = 0;
        float vx = 0;
        // Assume the plane of horizontal motion is flat, then we can
        // compute the ball's Vx vector on this flat plane
        Vector3 hDir = MathUnity.Vector3ZeroY(startVelocity);
        // With no horizontal velocity, hDir stays at zero, so vx and every horizontal offset stay
        // zero.
        hDir.Normalize();
        // Devide the speed velocity into two orthogonal components of
        // X-axis-motion and Y-axis-motion
        vy = Vector3.Dot(startVelocity, MathUnity.Vector3_Y);
        vx = Vector3.Dot(startVelocity, hDir);

        // Push():
        //     Each step, we use the semi-analysis formula to compute the ball's future position
        //     and its velocity.
        //     The motion sequence might not be exactly what we described in the
        //     documentation, because we DON'T know the exact time entering
        //     next state, so we simulate every possible sequence for the safty
        //     of performance
        // Attenuation:
        //     After any round of bouncing up to the air, we also need to
        //     update Vx by applying an attenuation factor to simulate HW 2D engine does.

        // (1) motionSequnce ==  A -> B -> C -> D
        // (2) motionSequnce ==  A -> B -> C -> D
        // (3) motionSequnce ==  A -> B -> D(landing on the ground in the air)
        // (4) motionSequnce ==  A -> B -> D
        // (5) motionSequnce ==  C -> D
        // (6) motionSequnce ==  C -> D
        // (7) motionSequnce ==  D

        // Use these temp variables to record the current state & computed result
        float Vx = vx;
        float Vy = vy;
        float currentY = currY;
        // predictedTotalTime tracks horizontal time still to spend and restTimeThisFrame tracks
        // vertical time. They drift apart when air friction stops the ball before a flight ends,
        // and the horizontal time left over is spent in the ground-friction step after the loop.
        float predictedTotalTime = futureTime;
        float restTimeThisFrame = futureTime;

        // These are the temporary sum variables for computing existing displacement
        float offsetX = 0.0f; // X-displacement
        float totalOffsetY = 0.0f; // Y-displacement

        while (restTimeThisFrame > 0)
        {
            float minTime = 0.0f;
            float tDiff = 0.0f;
            float tDec = 0.0f;

            if (Vy > 0)
            {

                // Time to the apex, positive because gravity is negative. For example, Vy 4.9 with
                // gravity -9.8 gives 0.5, and the second push then falls for at most that long
                // again, back to the launch height.
                tDec = -Vy / gravity;
                // Push A
                float dt = Mathf.Clamp(restTimeThisFrame, 0, tDec);
                // show that we're in state A
                totalOffsetY += Vy * dt + 0.5f * gravity * dt * dt;
                tDiff += dt;
                Vy = Vy + gravity * dt;
                currentY = currY + totalOffsetY;

                // Push C
                dt = Mathf.Clamp(restTimeThisFrame - tDec, 0, tDec);
                // show that we're in state C
                totalOffsetY += Vy * dt + 0.5f * gravity * dt * dt;
                tDiff += dt;
                Vy = Vy + gravity * dt;
                currentY = currY + totalOffsetY;

                // Attenuation x by a factor on next `A` push when the ball bounce
                float tDecX = -Vx / airFriction;
                // Push B
                dt = Mathf.Clamp(predictedTotalTime, 0, Mathf.Min(tDecX, tDiff));
                // Air friction is applied only for as long as the vertical pushes took, and never
                // past tDecX, the point where Vx reaches zero.
                offsetX += Vx * dt + 0.5f * airFriction * dt * dt;
                Vx += airFriction * dt;
                minTime += dt;
            }

            if (!MathUnity.IsZero(currentY))
            {
                // Negative Y direction
                float Vfinal = Vy;
                // Speed on reaching the ground from height currentY, taken from v² = Vy² −
                // 2·gravity·currentY. For example, starting at rest 4.9 above the ground gives
                // −9.8, and the next line turns that into a fall time of 1.
                float Vholder = -Mathf.Sqrt(Vfinal * Vfinal - 2 * gravity * currentY);
                float tTmpDec = (Vholder - Vfinal) / gravity;

                //Push D
                float dt = Mathf.Clamp(restTimeThisFrame - tDec * 2, 0, tTmpDec);
                // show that we're in state D
                Vy = Vy + gravity * dt;
                totalOffsetY += Vfinal * dt + 0.5f * gravity * dt * dt;
                tDiff += dt;
                currentY = currY + totalOffsetY;

                float tDecX = -Vx / airFriction;
                // Push B
                float dtB = Mathf.Clamp(predictedTotalTime - tDec * 2, 0, Mathf.Min(tDecX, dt));
                offsetX += Vx * dtB + 0.5f * airFriction * dtB * dtB;
                Vx += airFriction * dtB;
                minTime += dtB;
            }

            // That poor ball has rested ever after it landed on the ground
            if (MathUnity.IsZero(tDiff))
            {
                // The loop also ends when an iteration consumes no time, as when the ball sits on
                // the ground with no upward speed.
                break;
            }

            if (MathUnity.IsZero(currentY))
            {
                // On landing, the downward speed is reflected and scaled, so −9.8 becomes 5.88.
                // Horizontal speed is cut by bouncingAttenuationH only when the new upward speed
                // exceeds 1.
                Vy = -Vy * bouncingAttenuationV;
                if (Vy > 1)
                {
                    Vx *= bouncingAttenuationH;
                }
            }

            restTimeThisFrame -= tDiff;
            predictedTotalTime -= minTime;
        }

        // Calculate the displacement in the rest time, after
        // it landed on the ground and its Y-velocity equals to 0
        // Time for groundFriction to stop Vx. For example, Vx 2 with friction −4 stops after 0.5,
        // having slid 2·0.5 − 0.5·4·0.25 = 0.5.
        float tfinalTimeDec = -Vx / groundFriction;
        float tfinalDT = Mathf.Clamp(predictedTotalTime, 0, tfinalTimeDec);
        offsetX += Vx * tfinalDT + 0.5f * groundFriction * tfinalDT * tfinalDT;
        Vx += groundFriction * tfinalDT;

        // Recombines the vertical and horizontal parts along the same axes they were split on.
        futurePos = startPos + MathUnity.Vector3_Y * totalOffsetY + hDir * offsetX;
        futureVelocity = MathUnity.Vector3_Y * Vy + hDir * Vx;
    }
}
