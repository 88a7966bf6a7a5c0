/*
 * The simple move (end velocity from the first instant) with its facing turned rather than
 * snapped: the facing swings from the start facing toward the end facing, the short way round,
 * at the player's turning limit for the end speed, and holds the end facing once there.
 */
using GCore;
using UnityEngine;

namespace RennoTro
{
    internal class MotionStateSimpleMoveWithTurningSim : MotionStateSimpleMove
    {
        public MotionStateSimpleMoveWithTurningSim()
        {
            _motionType = MotionTypeConst.MotionType.SIMPLE_MOVE_WITH_TURNING_SIM;
        }

        public override bool GetPredictedSpatialAttributes(out SpatialAttributes futureSpatialAttr, IPlayer player, TimeAbs startTime, TimeAbs futureTime)
        {
            base.GetPredictedSpatialAttributes(out futureSpatialAttr, player, startTime, futureTime);

            Vector3 startFacing = _startSpatialAttr.facing;
            Vector3 endFacing = _endSpatialAttr.facing;
            float maxTurningAngularSpeed = player.GetMaxTurningAngularSpeed(_endSpatialAttr.velocity.magnitude);
            // Without a start facing or a turning limit there is nothing to turn from or with.
            if (MathUnity.IsZero(startFacing.sqrMagnitude) || maxTurningAngularSpeed <= 0)
            {
                return true;
            }

            float deltaFacingAngle = MathUnity.NormalizeAngleNegPIToPI(MathUnity.AngleBetween2DWithSign(startFacing, endFacing));
            float turnTime = Mathf.Abs(deltaFacingAngle) / maxTurningAngularSpeed;
            float t = Mathf.Clamp((futureTime - startTime).ToSeconds(), 0, turnTime);
            if (t < turnTime)
            {
                float angle = MathUnity.Vector2DToAngle(startFacing) + maxTurningAngularSpeed * t * Mathf.Sign(deltaFacingAngle);
                futureSpatialAttr.facing = MathUnity.AngleToVector2D(MathUnity.NormalizeAngleNegPIToPI(angle));
            }
            return true;
        }
    }
}
