/*
 * Predicts a player's ground position, facing and velocity at a future time from a plan of motion
 * models run one after another. MotionPlanner builds a one-motion plan from the player's current
 * state to a wanted state, choosing the model by motion type. MotionPlan finds the motion that
 * covers a requested time and asks it for the prediction. Each MotionState subclass computes its
 * answer in closed form from its stored start and end attributes and the player's speed,
 * acceleration and turning limits, splitting the elapsed time into consecutive stages and summing
 * their displacements.
 */
using System;
using System.Collections.Generic;
using GCore;
using UnityEngine;
using TsiU;

namespace RennoTro
{
    public class MotionPlan
    {
        private IPlayer _player;
        /// <summary>
        /// Motions in play order; each one starts in time where the previous one ends, as worked
        /// out in findMotionAt.
        /// </summary>
        private List<MotionState> _motionStates;
        /// <summary>
        /// Start time of the first motion; requests for earlier times are answered with that
        /// motion's start state.
        /// </summary>
        private TimeAbs _startGameTime;
        
        public MotionPlan(IPlayer player, TimeAbs startTime)
        {
            _player = player;
            _startGameTime = startTime;
            _motionStates = new List<MotionState>();
        }
        public void AddMotion(MotionState motion)
        {
            _motionStates.Add(motion);
        }

        public void SetStartGameTime(TimeAbs startTime)
        {
            _startGameTime = startTime;
        }

        public MotionState GetMotion(int i)
        {
            // Out-of-range indexes give null instead of throwing.
            if (i < 0 || i >= _motionStates.Count)
            {
                return null;
            }
            return _motionStates[i];
        }
        public bool IsInActionMode(TimeAbs futureTime)
        {
            TimeAbs motionStartTime = new TimeAbs();
            MotionState motion = findMotionAt(futureTime, ref motionStartTime);
            // No motion covers futureTime when the plan is empty, when the time is before the
            // start, or when it lies past every motion's end; all of these answer false.
            if (motion == null)
            {
                return false;
            }

            return motion.IsAction();
        }

        public bool IsUsingLockMove(TimeAbs futureTime)
        {
            TimeAbs motionStartTime = new TimeAbs();
            MotionState motion = findMotionAt(futureTime, ref motionStartTime);
            // Same null cases as IsInActionMode, so these answer false too.
            if (motion == null)
            {
                return false;
            }

            return motion.IsUsingLockMove();
        }

        public bool PredictMotion(out SpatialAttributes futureAttr, TimeAbs futureTime)
        {
            if (_motionStates.Count == 0)
            {
                futureAttr = new SpatialAttributes();
                return false;
            }

            if (futureTime < _startGameTime)
            {
                // Before the plan starts, the player is taken to hold the first motion's start
                // state, returned as a new object.
                _motionStates[0].GetStartSpatialAttribute(out futureAttr);
                return true;
            }

            TimeAbs motionStartTime = _startGameTime;
            MotionState motion = findMotionAt(futureTime, ref motionStartTime);
            if (motion == null)
            {
                // A time past every motion's end is handed to the last motion, whose model
                // extrapolates.
                motion = _motionStates[_motionStates.Count- 1];
            }

            // Each model measures elapsed time from its own start, the motionStartTime found above.
            return motion.GetPredictedSpatialAttributes(out futureAttr, _player, motionStartTime, futureTime);
        }

        public MotionState findMotionAt(TimeAbs futureTime, ref TimeAbs motionStartTime)
        {
            if (_motionStates.Count == 0)
            {
                return null;
            }

            if (futureTime < _startGameTime)
            {
                return null;
            }

            // Running start of the motion being checked, advanced to the end of each motion that
            // has finished.
            TimeAbs tmpMotionStartTime = _startGameTime;
            MotionState retMotion = null;
            int i = 0;
            foreach( MotionState motion in _motionStates )
            {
                TimeAbs mstateEndTime = motion.GetEndTime(tmpMotionStartTime);

                // A motion is chosen when its end time is below 0, or at or after futureTime. For
                // example, from a start of 0 with motions ending 2 and 5 seconds later, a request
                // for 3 skips the first motion, moves the running start to 2 and picks the second.
                if (mstateEndTime < 0 || mstateEndTime >= futureTime)
                {
                    retMotion = motion;
                    break;
                }
                else if (i < (_motionStates.Count-1) 
                    && mstateEndTime >= 0 && mstateEndTime < futureTime)
                {
                    // The last motion never advances the start. On a null return, motionStartTime
                    // therefore holds the last motion's start, which is 2 in the example above for
                    // a request of 6.
                    tmpMotionStartTime = mstateEndTime;
                }

                ++i;
            }
            motionStartTime = tmpMotionStartTime;

            return retMotion;
        }
    }


    public class MotionPlanner : TSingleton<MotionPlanner>
    {
        public MotionPlanner()
        {

        }
        public MotionPlan GetLocomotionPlan(TimeAbs gameTime, IPlayer player, MotionTypeConst.MotionType motionType, Vector3 wantedPosition, Vector3 wantedFacing, Vector3 wantedVelocity)
        {
            // The plan starts at gameTime and holds only this motion. The motion keeps the
            // duration set by MotionState's constructor, since no duration is set here.
            MotionPlan plan = new MotionPlan(player, gameTime);
            MotionState motionState = null;

            switch (motionType)
            {
                case MotionTypeConst.MotionType.LOCK_MOVE:
                    motionState = new MotionStateLockMove();
                    break;
                case MotionTypeConst.MotionType.SIMPLE_MOVE:
                    motionState = new MotionStateSimpleMove();
                    break;
                case MotionTypeConst.MotionType.SIMPLE_MOVE_WITH_TURNING_SIM:
                    motionState = new MotionStateSimpleMoveWithTurningSim();
                    break;
                case MotionTypeConst.MotionType.LINEAR_MOVE_WITH_TURNING_SIM:
                    motionState = new MotionStateLinearMoveWithTurningSim();
                    break;
                case MotionTypeConst.MotionType.LINEAR_LERP:
                    motionState = new MotionStateLinearLerp();
                    break;
                default:
                    // Any motion type not listed above, including LINEAR_MOVE, gets the linear
                    // move model.
                    motionState = new MotionStateLinearMove();
                    break;
            }

            if (motionState == null)
            {
                return null;
            }

            // The start state comes from the player's current values and the end state from the
            // wanted ones. Both setters drop the Y of the position, while facings and velocities
            // are stored as given.
            motionState.SetStartSpatialAttribute(player.GetPosition(), player.GetFacing(), player.GetVelocity());
            motionState.SetEndSpatialAttribute(wantedPosition, wantedFacing, wantedVelocity);

            plan.AddMotion(motionState);

            return plan;
        }
    }

    /// <summary>
    /// Base for the motion models: it stores the start and end state, a duration and a type tag,
    /// and leaves prediction to subclasses.
    /// </summary>
    public class MotionState
    {
        protected MotionTypeConst.MotionType _motionType;

        protected SpatialAttributes _startSpatialAttr;
        protected SpatialAttributes _endSpatialAttr;
        protected TimeRel _duration;

        public MotionState()
        {
            _startSpatialAttr = new SpatialAttributes();
            _endSpatialAttr = new SpatialAttributes();
            _motionType = MotionTypeConst.MotionType.NONE;
            // The duration stays TimeRel(-1) until SetDuration replaces it; GetEndTime adds it to
            // the motion's start.
            _duration = new TimeRel(-1);
        }

        public void SetStartSpatialAttribute(Vector3 np, Vector3 nf, Vector3 nv)
        {
            // Flattening the position to Y zero keeps every prediction on the ground plane.
            _startSpatialAttr.Set(MathUnity.Vector3ZeroY(np), nf, nv);
        }

        public void SetEndSpatialAttribute(Vector3 np, Vector3 nf, Vector3 nv)
        {
            _endSpatialAttr.Set(MathUnity.Vector3ZeroY(np), nf, nv);
        }

        public virtual TimeAbs GetEndTime(TimeAbs startTime)
        {
            return startTime + _duration;
        }

        public virtual bool IsAction()
        {
            return false;
        }

        public virtual bool IsUsingLockMove()
        {
            return false;
        }

        public virtual void SetDuration(float duration)// setting is unit second
        {
            _duration.Set(duration);
	    }

        public virtual void GetStartSpatialAttribute(out SpatialAttributes futureSpatialAttr)
        {
            futureSpatialAttr = new SpatialAttributes();
            // Returns a fresh object filled by CopyFrom rather than the stored field itself.
            futureSpatialAttr.CopyFrom(_startSpatialAttr);
        }

        public virtual bool GetPredictedSpatialAttributes(out SpatialAttributes futureSpatialAttr, IPlayer player, TimeAbs startTime, TimeAbs futureTime)
        {
            // Reaching this base version trips an assertion, then returns false with default
            // attributes.
            System.Diagnostics.Trace.Assert(false, "need overriden by inherited classes");
            futureSpatialAttr = new SpatialAttributes();
            return false;
        }
    }

    internal class MotionStateLinearLerp : MotionState
    {
        public MotionStateLinearLerp()
        {
            _motionType = MotionTypeConst.MotionType.LINEAR_LERP;
        }

        public override bool GetPredictedSpatialAttributes(out SpatialAttributes futureSpatialAttr, IPlayer player, TimeAbs startTime, TimeAbs futureTime)
        {
            futureSpatialAttr = new SpatialAttributes();

            TimeRel deltaTime = futureTime - startTime;

            // Past the duration, the end state is returned as it is.
            if (deltaTime > _duration)
            {
                futureSpatialAttr.position = _endSpatialAttr.position;
                futureSpatialAttr.facing = _endSpatialAttr.facing;
                futureSpatialAttr.velocity = _endSpatialAttr.velocity;

                return true;
            }
            
            float ratio = 1.0f;

            // A zero duration gives ratio 1, the end state, without dividing by zero. Otherwise,
            // for example, 0.5 elapsed of 2 gives ratio 0.25.
            if (!MathUnity.IsZero(_duration.ToSeconds()))
            {
                ratio = Mathf.Clamp01(deltaTime.ToSeconds() / _duration.ToSeconds());
            }
            futureSpatialAttr.position = Vector3.Lerp(_startSpatialAttr.position, _endSpatialAttr.position, ratio);
            // Facing is blended component by component, so midway values are shorter than unit
            // length, and opposite facings at ratio 0.5 give a zero vector.
            futureSpatialAttr.facing = Vector3.Lerp(_startSpatialAttr.facing, _endSpatialAttr.facing, ratio);
            futureSpatialAttr.velocity = Vector3.Lerp(_startSpatialAttr.velocity, _endSpatialAttr.velocity, ratio);

            return true;
        }
    }

    // LinearMove supposes that start and end line velocity is the same
    internal class MotionStateLinearMove : MotionState
    {
        public MotionStateLinearMove()
        {
            _motionType = MotionTypeConst.MotionType.LINEAR_MOVE;
        }

        public override bool GetPredictedSpatialAttributes(out SpatialAttributes futureSpatialAttr, IPlayer player, TimeAbs startTime, TimeAbs futureTime)
        {
            Vector3 startVel = _startSpatialAttr.velocity;
            Vector3 endVel = _endSpatialAttr.velocity;

            Vector3 startFacing = _startSpatialAttr.facing;
            Vector3 endFacing = _endSpatialAttr.facing;

            // get an angle (-PI~PI)
            float deltaFacingAngle = MathUnity.AngleBetween2DWithSign(startFacing, endFacing); 
            // Signed turn from the start facing to the end facing, wrapped into −π..π. It decides
            // both the turn direction and the turning time below.
            deltaFacingAngle = MathUnity.NormalizeAngleNegPIToPI(deltaFacingAngle);

            // keep the same facing in linear move
            float maxForwardVelocity = player.GetMaxSpeedWhileTurning(Mathf.Abs(deltaFacingAngle));

            // maxForwardVelocity is the player's speed cap for a turn of this size. endSpeed
            // holds the magnitude of the end velocity, the speed the motion finishes at.
            float endSpeed = endVel.magnitude;
            // Direction of travel after the turn: the end velocity's direction, else the start
            // velocity's, else the end facing when both velocities are zero.
            Vector3 desiredDirection = endVel.normalized;
            if (MathUnity.IsZero(desiredDirection.sqrMagnitude))
            {
                desiredDirection = startVel.normalized;
            }

            if (MathUnity.IsZero(desiredDirection.sqrMagnitude))
            {
                desiredDirection = endFacing.normalized;
            }

            float ma = player.GetMaxAcceleration(startVel.magnitude);

            // according to the wind, discard vertical acceleration
            float forwardSpeed = Mathf.Max(Vector3.Dot(startVel, startFacing), 0); 
            // forwardSpeed above is the start velocity's component along startFacing,
            // floored at zero. It is a speed, used both as a lookup key below and as the speed
            // entering the turn. The acceleration for the start speed is used unless the player
            // returns a negative value for it.
            float maxAcceleration;
            if (ma >= 0)
            {
                maxAcceleration = ma;
            }
            else
            {
                maxAcceleration = player.GetMaxAcceleration(forwardSpeed);
            }
            
            float maxDAcceleration = player.GetMaxDeacceleration(forwardSpeed);


            // Speed kept through the turn: the forward speed, capped by the turning limit.
            float turningTargetVelocity = Mathf.Min(forwardSpeed, maxForwardVelocity);

            // in this expression, _maxDAcceleration, and turningTargetVelocity is Negtive;
            // you can think about the possible direction
            //      preTTV
            //      /
            //  AB/--  deacc
            //    /
            //   /
            //  /
            // so AB = (deacc - preTTV) / deaccA
            float tAB = 0.0f;

            // if preTTV > maxVelocityWhileTurning
            if (forwardSpeed > maxForwardVelocity)
            {
                // Time to slow from the forward speed to the cap at rate maxDAcceleration. For
                // example, forward 6, cap 4 and rate −2 give 1; the time stays 0 when no slowing
                // is needed.
                tAB = (maxForwardVelocity - forwardSpeed) / maxDAcceleration;
            }

            float tBC = 0.0f;

            // get the turning time
            // use the angle computed above
            // consider the case of max angular acceleration
            float maxTurningAngularSpeed = player.GetMaxTurningAngularSpeed(deltaFacingAngle);
            // The angular speed takes the turn's sign, so dividing the angle by it below gives a
            // positive time.
            if (deltaFacingAngle < 0)
                maxTurningAngularSpeed = -maxTurningAngularSpeed;

            // This time is the maximum turning speed drin the pivot
            // @st_t_max_ang_s = tmp_max_s / deg per second
            //            < tt_max_s >
            //             - - - - - -    /// tmp_max_s ---> start line speed
            //            /           \  /\
            //tt_max_t-- / \----maxAngle  \/  //start angle 
            //          /   \             /\ 
            //         /      \           \/
            //      Pivot      POINT  TURING
            tBC = turningTargetVelocity / Mathf.Abs(maxTurningAngularSpeed);

            // The first tBC above is speed over angular speed, the radius of a circle travelled at
            // that speed and turn rate. tt_max_s is that radius laid at right angles to
            // startFacing, on the side given by the turn's sign. Rotating it and subtracting the
            // original gives the chord of the arc travelled.
            Vector3 tt_max_s = new Vector3(startFacing.z, 0, -startFacing.x);
            tt_max_s *= (tBC * Mathf.Sign(deltaFacingAngle));

            // do nothing with the start velocity
            // we do have a difference with real situation:
            // while a line velocity TargetVelocity, its facing will turn to (-1, 0) 360 degree
            // but in our code, we turn the facing to the target, and it will last for some time.
            tBC = deltaFacingAngle / maxTurningAngularSpeed;

            // tBC now holds the turning time, the angle over the signed angular speed. For
            // example, a turn of −1.2 at speed 3 gives −1.2 / −3 = 0.4.
            float tCD = 0.0f;
            Vector3 tt_const_s = desiredDirection;
            tt_const_s *= turningTargetVelocity;

            // use the predicted acceleration above
            float tmaxAcceleration = maxAcceleration;
            if (turningTargetVelocity > endSpeed)
            {
                tmaxAcceleration = maxDAcceleration;
            }
            // Time to go from the turning speed to the final speed, using the deceleration limit
            // when the turning speed is above the final one. For example, going from 4 to 6 at 2
            // takes 1.
            tCD = (endSpeed - turningTargetVelocity) / tmaxAcceleration;

            float futureTotalTime = (futureTime - startTime).ToSeconds();

            // Near-zero elapsed times are snapped to exactly zero, so every stage below is empty.
            if (MathUnity.IsZero(futureTotalTime))
            {
                futureTotalTime = 0;
            }

            // Set the stage by stage prediction
            float tstageA = Mathf.Clamp(futureTotalTime, 0, tAB);
            // Elapsed time fills the stages in order. For example, with tAB 1, tBC 0.4, tCD 1 and
            // 3 seconds elapsed, stages A, B, C and D get 1, 0.4, 1 and 0.6, and D takes whatever
            // time is left over.
            float tstageB = Mathf.Clamp(futureTotalTime - tAB, 0, tBC);
            float tstageC = Mathf.Clamp(futureTotalTime - tAB - tBC, 0, tCD);
            float tstageD = Mathf.Clamp(futureTotalTime - tAB - tBC - tCD, 0, futureTotalTime);

            // stage A----B: Keep Facing forward && make it the same velocity as target-----------------
            //	1/2 * 2 * maxAcceleration * tB + tA *  startLineSpeed = x1_aggre_s(displacement is the direction
            Vector3 tform_s_aggre = (startVel + startFacing * maxDAcceleration * 0.5f * tstageA) * tstageA;

            // stage B----C: Decelerated facing forward until facing lose control
            // angular displacement = tB * startAngu + 1/2 * _maxDAngularspeed * tB * tB (logistic application)
            Vector3 tform_s_aggre1 = GCore.MathUnity.RotateVectorAroundY(tt_max_s, maxTurningAngularSpeed * tstageB * Mathf.Rad2Deg) - tt_max_s;

            // stage C----D: Facing lose control and validate target velocity while adjusting facing
            // same as A----B; Just replace _maxAcceleration to maxAccelerationWhileTurning
            Vector3 tform_s_aggre2 = (tt_const_s + desiredDirection * (tmaxAcceleration * 0.5f * tstageC)) * tstageC;

            // stage D----E: After arrived at target position
            // keep velocity and acceleration as the same, just make it time up through the futuretime!
            Vector3 tform_s_aggre3 = endVel * tstageD;

            // The position is the start plus each stage's displacement, in order:
            // constant-acceleration travel along startFacing, the turn chord, constant
            // acceleration along desiredDirection from the turning speed, then cruising at the end
            // velocity.
            Vector3 _tform_s_prime = _startSpatialAttr.position;

            _tform_s_prime += tform_s_aggre;
            _tform_s_prime += tform_s_aggre1;
            _tform_s_prime += tform_s_aggre2;
            _tform_s_prime += tform_s_aggre3;

            // set the desired velocity
            Vector3 resultVelocity;

            // this should obey the sign of angular change, the backward time from the end;
            if (tstageD > 0)
            {
                // Once stage D has time, the velocity is the end velocity. Otherwise the branches
                // below use the latest stage that received time, and with no elapsed time the
                // start velocity.
                resultVelocity = endVel;
            }
            else if (tstageC > 0)
            {
                resultVelocity = tt_const_s + desiredDirection * (tmaxAcceleration * tstageC);
            }
            else if (tstageB > 0)
            {
                resultVelocity =  GCore.MathUnity.RotateVectorAroundY(startFacing * turningTargetVelocity, maxTurningAngularSpeed * tstageB * Mathf.Rad2Deg);
            }
            else if (tstageA > 0)
            {
                resultVelocity = startVel + startFacing * (maxDAcceleration * tstageA);
            }
            else
            {
                resultVelocity = startVel;
            }

            // Facing turns only during stage B: the start angle plus the signed angular speed
            // times the stage-B time, wrapped and turned back into a direction. Before the turn it
            // keeps the start angle, and after it the fully turned one.
            Vector3 resultFacing = GCore.MathUnity.AngleToVector2D(GCore.MathUnity.NormalizeAngleNegPIToPI(maxTurningAngularSpeed * tstageB + GCore.MathUnity.Vector2DToAngle(startFacing)));

            futureSpatialAttr = new SpatialAttributes();
            futureSpatialAttr.position = _tform_s_prime;
            futureSpatialAttr.facing = resultFacing;
            futureSpatialAttr.velocity = resultVelocity;

            return true;
        }
    }

    // MPD means MaxPlayerDecceleration, which isn't obey the player acceleration lerping model
    // This model is used for character circle turning or turning plus acceleration.
    internal class MotionStateLinearMoveWithTurningSim : MotionState
    {
        public MotionStateLinearMoveWithTurningSim()
        {
            _motionType = MotionTypeConst.MotionType.LINEAR_MOVE_WITH_TURNING_SIM;
        }

        public override bool GetPredictedSpatialAttributes(out SpatialAttributes futureSpatialAttr, IPlayer player, TimeAbs startTime, TimeAbs futureTime)
        {
            // velocity is [forward_velocity, left_velocity]
            Vector3 startVel = _startSpatialAttr.velocity;
            Vector3 endVel = _endSpatialAttr.velocity;

            // facing is [forward_x, forward_z]
            Vector3 startFacing = _startSpatialAttr.facing;
            Vector3 endFacing = _endSpatialAttr.facing;

            float deltaFacingAngle = MathUnity.AngleBetween2DWithSign(startFacing, endFacing);
            deltaFacingAngle = MathUnity.NormalizeAngleNegPIToPI(deltaFacingAngle);

            // ......PreTargetVel..TargetVel......
            // .............|....../..
            // .............|..../....
            // .............|../......
            // .............|./.......
            // .............|/........
            // _maxDeA _maxA|.maxLinearV
            Vector3 desiredDirection = endVel.normalized;
            // Same fallback as the linear move: end velocity, then start velocity, then end
            // facing.
            if (MathUnity.IsZero(desiredDirection.sqrMagnitude))
            {
                desiredDirection = startVel.normalized;
            }
            if (MathUnity.IsZero(desiredDirection.sqrMagnitude))
            {
                desiredDirection = endFacing.normalized;
            }

            // compute how long to deaccelerate below 0 (in facing's negative direction)
            float tm_ptg_target_vel = 0.0f;

            // Projection of the start velocity onto the travel direction and its signed speed; a
            // start velocity against the travel direction is first slowed to zero (stage 1), and
            // preTargetVel below is the speed left after that laid along desiredDirection.
            Vector3 targetForwardVel = desiredDirection * Vector3.Dot(startVel, desiredDirection);
            float targetForwardSpeed = Vector3.Dot(startVel, desiredDirection);
            float maxBackwardDeacc = player.GetMaxDeacceleration(Mathf.Abs(targetForwardSpeed));
            if (targetForwardSpeed < 0)
            {
                tm_ptg_target_vel = targetForwardSpeed / maxBackwardDeacc;
                targetForwardSpeed = 0;
            }

            Vector3 preTargetVel = desiredDirection * targetForwardSpeed;

            float tm_acc_to_targetv = 0.0f;
            
            // how long it will take to accelerate from preTargetVel to targetVel
            float maxAcceleration;
            // Speeding up to the end speed uses the acceleration limit at the projected speed, and
            // slowing down uses the deceleration limit. For example, going from 3 to 5 at 4 takes
            // 0.5.
            if (endVel.magnitude > preTargetVel.magnitude)
            {
                maxAcceleration = player.GetMaxAcceleration(targetForwardSpeed);
            }
            else
            {
                maxAcceleration = maxBackwardDeacc;
            }
            tm_acc_to_targetv = (endVel.magnitude - preTargetVel.magnitude) / maxAcceleration;

            //           Stage1     Stage2   Stage3
            //   preTg    ________ 
            //           /        \___
            //  startV__/             targetVel
            //

            float futureTotalTime = (futureTime - startTime).ToSeconds();
            if (MathUnity.IsZero(futureTotalTime))
            {
                futureTotalTime = 0;
            }

            // Set the stage by stage prediction
            float tstageA_de = Mathf.Clamp(futureTotalTime, 0, tm_ptg_target_vel);
            // Elapsed time fills the stages in order, and the last stage takes whatever remains.
            float tstageB_acc = Mathf.Clamp(futureTotalTime - tm_ptg_target_vel, 0, tm_acc_to_targetv);
            float tstageC = Mathf.Clamp(futureTotalTime - tm_ptg_target_vel - tm_acc_to_targetv, 0, futureTotalTime);

            // stage 1:
            // -Deacceleration (negtive value could use sqrt)
            Vector3 stage1_aggre = (targetForwardVel - desiredDirection * (maxBackwardDeacc * 0.5f * tstageA_de)) * tstageA_de;

            // stage 2:
            // -Acceleration
            Vector3 stage2_aggre1 = (preTargetVel + desiredDirection * (maxAcceleration * 0.5f * tstageB_acc)) * tstageB_acc;

            // stage 3:
            // Finish everything & keep uniform velocity;
            Vector3 stage3_aggre = endVel * tstageC;

            Vector3 resultVelocity;

            // this should obey the sign of angular change, the backward time from the end;
            if (tstageC > 0)
            {
                // Once the last stage has time, the velocity is the end velocity; otherwise it
                // follows the latest stage that received time, as in the linear move.
                resultVelocity = endVel;
            }
            else if (tstageB_acc > 0)
            {
                resultVelocity = preTargetVel + desiredDirection * (maxAcceleration * tstageB_acc);
            } else if (tstageA_de > 0)
            {
                resultVelocity = targetForwardVel - desiredDirection * (maxBackwardDeacc * tstageA_de);
            } else
            {
                resultVelocity = startVel;
            }

            // The position sums the stage displacements from the start. It is computed before the
            // turning step below reuses tm_ptg_target_vel and tstageA_de, so this order must stay.
            Vector3 retPosition = _startSpatialAttr.position + stage1_aggre + stage2_aggre1 + stage3_aggre;

            // in order to keep maneuverable, we do turning simulation
            // using max turning from at_ not a_t
            float maxTurningAngularSpeed = player.GetMaxTurningAngularSpeed(0.0f);

            // Update the stage-stagstage angle information for turning, exert an attenuation on steering
            tm_ptg_target_vel = Mathf.Abs(deltaFacingAngle) / maxTurningAngularSpeed;

            // Set the stage by stage prediction
            tstageA_de = Mathf.Clamp(futureTotalTime, 0, tm_ptg_target_vel);

            // Facing turns independently of speed, at the player's angular speed limit for a zero
            // angle, for |turn| / speed seconds. For example, a turn of 1.0 at speed 2 finishes
            // after 0.5, and 0.3 seconds in the facing has turned 0.6 toward the end facing.
            float retFacingAngle = MathUnity.NormalizeAngleNegPIToPI(maxTurningAngularSpeed * tstageA_de * Mathf.Sign(deltaFacingAngle) + MathUnity.Vector2DToAngle(startFacing));
            Vector3 retFacing = MathUnity.AngleToVector2D(retFacingAngle);

            futureSpatialAttr = new SpatialAttributes();
            futureSpatialAttr.position = retPosition;
            futureSpatialAttr.facing = retFacing;
            futureSpatialAttr.velocity = resultVelocity;

            return true;
        }
    }

    // Similar to the total motion prediction rely on time length above, which
    // request an balanced solution formula
    internal class MotionStateLockMove : MotionState
    {
        public MotionStateLockMove()
        {
            _motionType = MotionTypeConst.MotionType.LOCK_MOVE;
        }

        public override bool IsUsingLockMove()
        {
            return true;
        }

        public override bool GetPredictedSpatialAttributes(out SpatialAttributes futureSpatialAttr, IPlayer player, TimeAbs startTime, TimeAbs futureTime)
        {
            // velocity is [forward_velocity, left_velocity]
            Vector3 startVel = _startSpatialAttr.velocity;
            Vector3 endVel = _endSpatialAttr.velocity;

            // facing is [forward_x, forward_z]
            Vector3 startFacing = _startSpatialAttr.facing;
            Vector3 endFacing = _endSpatialAttr.facing;

            float deltaFacingAngle = MathUnity.AngleBetween2DWithSign(startFacing, endFacing);
            deltaFacingAngle = MathUnity.NormalizeAngleNegPIToPI(deltaFacingAngle);

            Vector3 stVelDirection = startVel.normalized;
            float startSpeed = startVel.magnitude;

            Vector3 endVelDirection = endVel.normalized;
            float endSpeed = endVel.magnitude;

            // assume in lock move, both start and end velocity are on the same direction
            if (!MathUnity.IsZero(endSpeed))
            {
                // With a non-zero end speed, the start velocity is replaced by its signed
                // projection onto the end direction. A start velocity pointing away therefore
                // gives a negative start speed, and both velocities then share the end direction.
                startSpeed *= Vector3.Dot(endVelDirection,stVelDirection); // projection
                startVel.Set(endVelDirection.x, endVelDirection.y, endVelDirection.z);
                startVel *= startSpeed;
                stVelDirection.Set(endVelDirection.x, endVelDirection.y, endVelDirection.z);
            }

            float tmAccToEnd = 0;
            float maxAcceleration = player.GetMaxAcceleration(startSpeed);
            // The deceleration limit is used when the start speed is above the end speed. For
            // example, going from 2 up to 5 at 3 takes 1.
            if (startSpeed > endSpeed)
            {
                maxAcceleration = player.GetMaxDeacceleration(startSpeed);
            }
            tmAccToEnd = (endSpeed - startSpeed) / maxAcceleration;

            float futureTotalTime = (futureTime - startTime).ToSeconds();

            const float maxTurningAngularSpeed = 16f; //for lock move, the speed of turing is fixed

            float tmTurnAfterAcc = 0;

            float tstageA_acc = Mathf.Clamp(futureTotalTime, 0, tmAccToEnd);
            // The rest of the elapsed time after the speed change is spent at the end velocity.
            float tstageB = Mathf.Clamp(futureTotalTime - tmAccToEnd, 0, futureTotalTime);

            // stage 1----2: Make it the same velocity as target-----------------
            //	1/2 * 2 * maxAcceleration * tB + tA *  startLineSpeed = x1_aggre_s(displacement is the direction
            Vector3 stage1_aggre = (startVel + stVelDirection * (maxAcceleration * 0.5f * tstageA_acc)) * tstageA_acc;

            // stage 2----3: Through through the futuretime!
            Vector3 stage2_aggre = endVel * tstageB;

            Vector3 retPosition = _startSpatialAttr.position + stage1_aggre + stage2_aggre;

            Vector3 resultVelocity;

            if (tstageB > 0)
            {
                resultVelocity = endVel;
            }
            else if (tstageA_acc > 0)
            {
                // During the speed change, the velocity stays on the shared direction, with its
                // speed changing linearly.
                resultVelocity = stVelDirection * (startSpeed + maxAcceleration * tstageA_acc);
            } 
            else
            {
                resultVelocity = startVel;
            }

            // The turning time is |turn| / 16, so a turn of 0.8 takes 0.05. Turning starts at time
            // zero, at the same time as the speed change, not after it.
            tmTurnAfterAcc = Mathf.Abs(deltaFacingAngle) / maxTurningAngularSpeed;
            float tstageA_turn = Mathf.Clamp(futureTotalTime, 0, tmTurnAfterAcc);

            Vector3 retFacing = MathUnity.AngleToVector2D(MathUnity.NormalizeAngleNegPIToPI(maxTurningAngularSpeed * tstageA_turn * Mathf.Sign(deltaFacingAngle) + MathUnity.Vector2DToAngle(startFacing)));

            futureSpatialAttr = new SpatialAttributes();
            futureSpatialAttr.position = retPosition;
            futureSpatialAttr.facing = retFacing;
            futureSpatialAttr.velocity = resultVelocity;

            return true;
        }
    }

    // In this model, we do turning simulation in a constant speed (careful when this happen)
    internal class MotionStateSimpleMove : MotionState
    {
        public MotionStateSimpleMove()
        {
            _motionType = MotionTypeConst.MotionType.SIMPLE_MOVE;
        }

        public override bool IsUsingLockMove()
        {
            Vector3 endVel = _endSpatialAttr.velocity;
            Vector3 endFacing = _endSpatialAttr.facing;

            // True when the end velocity and end facing differ by more than about 18 degrees,
            // since cos 18° ≈ 0.95. A zero end velocity normalizes to zero, gives a dot product of
            // 0, and so also counts as lock move.
            return Vector3.Dot(endVel.normalized, endFacing.normalized) < 0.95;
        }

        public override bool GetPredictedSpatialAttributes(out SpatialAttributes futureSpatialAttr, IPlayer player, TimeAbs startTime, TimeAbs futureTime)
        {
            Vector3 endVelocity = _endSpatialAttr.velocity;
            Vector3 endFacing = _endSpatialAttr.facing;
            float dt = (futureTime - startTime).ToSeconds();

            // The end velocity applies from the first instant, ignoring the start velocity and the
            // player's limits, and facing and velocity jump straight to their end values. A
            // futureTime before startTime moves the position backwards.
            Vector3 retPosition = _startSpatialAttr.position + endVelocity * dt;

            futureSpatialAttr = new SpatialAttributes();
            futureSpatialAttr.position = retPosition;
            futureSpatialAttr.facing = endFacing;
            futureSpatialAttr.velocity = endVelocity;

            return true;
        }
    }
}
