/*
 * Drives a camera that follows one MatchPlayer, choosing its framing by mode and by where the
 * player stands relative to the ball and the halves of the field. Match events set the mode to
 * kickoff, dribble or action. Action reverts to dribble after MAXELAPSE seconds, and in the
 * remaining modes Step recomputes the mode each time from whether this player holds the ball. Each
 * step pushes its chosen offset and Euler rotation into histories of up to 16 entries, eases
 * toward their averages at frame-time-scaled rates, and records the camera velocity for the next
 * step's direction check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Cameras;

namespace Game.Cameras
{
    public class MCamera1 : CameraBase
    {
        /// <summary>
        /// Mode values are plain ints; events set KICKOFF, DRIBBLE or ACTION through SwitchMode,
        /// while NONEDRIBBLE is only ever set by UpdateMode.
        /// </summary>
        public static int KICKOFF = 0;
        public static int DRIBBLE = 1;
        public static int ACTION = 2;
        public static int NONEDRIBBLE = 3;

        /// <summary>
        /// Seconds that ACTION lasts after SwitchMode before Step drops back to DRIBBLE.
        /// </summary>
        public static float MAXELAPSE = 1.0f;

        private MatchPlayer matchPlayer;

        public int mode = 0;

        public Rect CameraRect;

        /// <summary>
        /// Each pair is an offset from the player's CenterPos plus Euler angles. Pair 0 is used for
        /// kickoff, 2 for action, 3 behind the ball without possession, 4 for the opponent half
        /// (with 5 as a second rotation), and 1 otherwise.
        /// </summary>
        public Vector3 RelativePos, RelativeOri;
        public Vector3 RelativePos1, RelativeOri1;
        public Vector3 RelativePos2, RelativeOri2;
        public Vector3 RelativePos3, RelativeOri3;
        public Vector3 RelativePos3_1, RelativeOri3_1;
        public Vector3 RelativePos4, RelativeOri4;
        public Vector3 RelativePos5, RelativeOri5;

        Vector3 screenPlayer;
        Vector3 targetpos;
        /// <summary>
        /// Stored as Euler degrees and turned into a quaternion only when it is applied.
        /// </summary>
        Vector3 targetrot;

        /// <summary>
        /// Countdown for ACTION, reloaded to MAXELAPSE by each SwitchMode call.
        /// </summary>
        float ElapseTime = 0;

        /// <summary>
        /// The histories are created here, so Step cannot run before Init.
        /// </summary>
        public override void Init(Transform player, Transform ball)
        {
            base.Init(player, ball);

            this.matchPlayer = player.GetComponent<MatchPlayer>();

            Singleton<MatchEventDispatcher>.Instance.AttachEvent(MatchEventKey.Camera_KickOff, OnKickOff);
            Singleton<MatchEventDispatcher>.Instance.AttachEvent(MatchEventKey.Camera_Dribble, OnDribble);
            Singleton<MatchEventDispatcher>.Instance.AttachEvent(MatchEventKey.Camera_Action, OnAction);
            cachedTargetPos = new Queue<Vector3>();
            cachedTargetRot = new Queue<Vector3>();
            cameraVelocity = Vector3.zero;
        }

        void OnKickOff(MatchEventData data)
        {
            SwitchMode(KICKOFF);
        }

        void OnDribble(MatchEventData data)
        {
            SwitchMode(DRIBBLE);
        }

        void OnAction(MatchEventData data)
        {
            SwitchMode(ACTION);
        }

        #region override API
        /// <summary>
        /// Step already moves the camera partway, and Sync then overwrites that with the averaged
        /// target for an immediate cut.
        /// </summary>
        public override void Sync()
        {
            Step();

            _camera.transform.position = targetpos;
            _camera.transform.rotation = Quaternion.Euler(targetrot);
        }

        protected override void Step()
        {
            _camera.fieldOfView = this.fov;

            // Blend rates per second, multiplied by Time.deltaTime below; ACTION doubles them to 6
            // so the camera catches up faster.
            float c1 = 3.0f;
            float c2 = 3.0f;

            if (this.mode == KICKOFF)
            {
                targetpos = matchPlayer.CenterPos + RelativePos;
                targetrot = RelativeOri;
            }
            else if (this.mode == ACTION)
            {
                float FollowAreaV = 8;
                targetpos = matchPlayer.CenterPos + this.RelativePos2;

                // Behind the ball without holding it: z is pinned 8 units from the player, on the
                // side given by the attack side, instead of using RelativePos2's z.
                if (this.IsInBack(matchPlayer.transform.position, side) && Singleton<MatchData>.Instance.CurrentHolder != matchPlayer.PlayerID)
                {

                    if (Singleton<MatchData>.Instance.GetAttackSide(matchPlayer.PlayerID) == AttackSide.Right)
                    {
                        targetpos.z = matchPlayer.CenterPos.z - FollowAreaV;
                    }
                    else
                    {
                        targetpos.z = matchPlayer.CenterPos.z + FollowAreaV;
                    }
                }
                else if (this._isOpposideOfCameraMovment())
                {
                    // When the player moves while the camera last moved against the attack side's
                    // z direction, the target shifts 2 units opposite the attack way; an attack
                    // way of 1 gives -2 on z.
                    targetpos.z += -2f * Singleton<MatchData>.Instance.GetAttackWay(matchPlayer.PlayerID);
                }

                targetrot = RelativeOri2;

                // Counts down by frame time, so a MAXELAPSE of 1.0 keeps ACTION for about one
                // second of steps before DRIBBLE takes over.
                this.ElapseTime -= Time.deltaTime;
                if (this.ElapseTime <= 0)
                {
                    this.mode = DRIBBLE;
                    this.ElapseTime = 0;
                }

                c1 = 6.0f;
                c2 = 6.0f;
            }
            else
            {
                // Recomputes the mode from possession, so in this branch DRIBBLE and NONEDRIBBLE
                // track the ball holder on every step.
                UpdateMode();

                if (this.IsInBack(matchPlayer.transform.position, side) && mode == NONEDRIBBLE)
                {
                    float FollowAreaV = 8;
                    float followerT = ball.position.z;
                    // The camera follows the ball's z only while the ball is within 8 units of the
                    // player; for example, with the ball 12 away, z is held at 8 from the player.
                    if (Mathf.Abs(ball.position.z - matchPlayer.CenterPos.z) > FollowAreaV)
                    {
                        if (Singleton<MatchData>.Instance.GetAttackSide(matchPlayer.PlayerID) == AttackSide.Right)
                        {
                            followerT = matchPlayer.CenterPos.z - FollowAreaV;
                        }
                        else
                        {
                            followerT = matchPlayer.CenterPos.z + FollowAreaV;
                        }
                    }
                    targetpos = new Vector3(matchPlayer.CenterPos.x, 0, followerT) + this.RelativePos3;
                    targetrot = RelativeOri3;
                }
                else if (this.IsInOpponent(matchPlayer.transform.position, side))
                {
                    // Signed x offset from the field center, flipped by attack way. Example: width
                    // 20, x 5, way 1 give x = -5, ret 0.25 and a blend of 0.75 from RelativeOri4
                    // toward RelativeOri5.
                    float x = (matchPlayer.GetPosition().x - MatchUtil.FieldSize.x * 0.5f) * Singleton<MatchData>.Instance.GetAttackWay(matchPlayer.PlayerID);
                    float ret = Mathf.Abs(x) / MatchUtil.FieldSize.x;
                    // While the player is on the field, ret is at most 0.5, so the blend runs from
                    // halfway at the center to a full RelativeOri5 (x < 0) or RelativeOri4 (x >=
                    // 0) at the edge.
                    if (x < 0)
                    {
                        targetrot = Vector3.Lerp(RelativeOri4, RelativeOri5, ret + 0.5f);
                    }
                    else
                    {
                        targetrot = Vector3.Lerp(RelativeOri5, RelativeOri4, ret + 0.5f);
                    }
                    targetpos = matchPlayer.CenterPos + RelativePos4;
                }
                else
                {
                    targetpos = matchPlayer.CenterPos + RelativePos1;
                    targetrot = RelativeOri1;
                    if (this._isOpposideOfCameraMovment())
                    {
                        targetpos.z += -2f * Singleton<MatchData>.Instance.GetAttackWay(matchPlayer.PlayerID);
                    }
                }
            }

            // Each step's target joins a short history, and the camera aims at the mean of that
            // history, which damps sudden jumps between branches.
            this._pushTargetPos(targetpos);
            this._pushTargetRot(targetrot);

            targetpos = this._getTargetPos();
            targetrot = this._getTargetRot();

            Vector3 lastPos = _camera.transform.position;
            // Example: at Time.deltaTime 0.02 and c1 3, the camera closes 6% of the gap this
            // frame.
            Vector3 newPos = Vector3.Lerp(_camera.transform.position, targetpos, c1 * Time.deltaTime);
            // Velocity from this frame's move, read by _isOpposideOfCameraMovment on the next
            // step.
            this.cameraVelocity = (newPos - lastPos) / Time.deltaTime;
            _camera.transform.position = newPos;
            _camera.transform.rotation = Quaternion.Slerp(_camera.transform.rotation, Quaternion.Euler(targetrot), c2 * Time.deltaTime);
        }

        private void UpdateMode()
        {
            // Looks up the MatchPlayer component again on every call instead of reusing
            // matchPlayer.
            MatchPlayer mp = this.player.GetComponent<MatchPlayer>();
            if (Singleton<MatchData>.Instance.CurrentHolder == mp.PlayerID)
            {
                this.mode = DRIBBLE;
                return;
            }
            this.mode = NONEDRIBBLE;
        }

        /// <summary>
        /// True when pos lies on the ball's lower-z side for Left or the higher-z side for Right;
        /// equal z counts as not behind.
        /// </summary>
        private bool IsInBack(Vector3 pos, AttackSide side)
        {
            float dirz = pos.z - this.ball.position.z;
            if (side == AttackSide.Left && dirz < 0)
            {
                return true;
            }
            else if (side == AttackSide.Right && dirz > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when pos lies in the half beyond the field's center line in z: the lower half for
        /// Left, the upper half for Right.
        /// </summary>
        private bool IsInOpponent(Vector3 pos, AttackSide side)
        {
            if (side == AttackSide.Left && pos.z < MatchUtil.FieldSize.y * 0.5f)
            {
                return true;
            }
            else if (side == AttackSide.Right && pos.z > MatchUtil.FieldSize.y * 0.5f)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every switch restarts the ACTION countdown, even for modes that do not read it.
        /// </summary>
        public void SwitchMode(int mode)
        {
            this.mode = mode;
            this.ElapseTime = MAXELAPSE;
        }

        /// <summary>
        /// v is +z for the Right attack side and -z otherwise. The check is true only when the
        /// player is moving and the camera's last velocity has a negative component along v.
        /// </summary>
        public bool _isOpposideOfCameraMovment()
        {
            Vector3 v;
            if (Singleton<MatchData>.Instance.GetAttackSide(matchPlayer.PlayerID) == AttackSide.Right)
            {
                v = new Vector3(0, 0, 1);
            }
            else
            {
                v = new Vector3(0, 0, -1);
            }

            if (!GCore.MathUnity.IsZero(this.matchPlayer.GetVelocity().magnitude, 0.00001f)
                && Vector3.Dot(this.cameraVelocity, v) < 0)
            {
                return true;
            }

            return false;
        }

        private System.Collections.Generic.Queue<Vector3> cachedTargetPos;
        private System.Collections.Generic.Queue<Vector3> cachedTargetRot;
        private Vector3 cameraVelocity;

        public void _pushTargetPos(Vector3 v)
        {
            // The oldest entry is dropped once there are more than 15 before adding, so the
            // history holds at most 16 targets.
            if (cachedTargetPos.Count > 15)
            {
                cachedTargetPos.Dequeue();
            }
            cachedTargetPos.Enqueue(v);
        }

        public void _pushTargetRot(Vector3 v)
        {
            if (cachedTargetRot.Count > 15)
            {
                cachedTargetRot.Dequeue();
            }
            cachedTargetRot.Enqueue(v);
        }

        /// <summary>
        /// Component-wise mean; Step pushes before reading, so the count is at least one there.
        /// </summary>
        public Vector3 _getTargetPos()
        {
            Vector3 v = new Vector3();
            foreach (var i in cachedTargetPos)
            {
                v += i;
            }
            return v / cachedTargetPos.Count;
        }

        /// <summary>
        /// Averages Euler angles component by component, the same way positions are averaged.
        /// </summary>
        public Vector3 _getTargetRot()
        {
            Vector3 v = new Vector3();
            foreach (var i in cachedTargetRot)
            {
                v += i;
            }
            return v / cachedTargetRot.Count;
        }

        /// <summary>
        /// Same edge clamp and ground-ray shift as the base scheme, using CenterPos for the
        /// viewport test but player.position for the offset, and it restores the camera position on
        /// both exits.
        /// </summary>
        private void _adjust()
        {
            Vector3 lastPos = _camera.transform.position;
            _camera.transform.position = targetpos;

            screenPlayer = _camera.WorldToViewportPoint(matchPlayer.CenterPos);

            Vector3 ColliderLeftVector = new Vector3(Mathf.Sign(_camera.transform.right.normalized.x), 0, 0);
            float ColliderLeftLength = screenPlayer.x - CameraRect.x;

            Vector3 ColliderForwardVector = new Vector3(0, 0, Mathf.Sign(_camera.transform.forward.normalized.z));
            float ColliderForwardLength = screenPlayer.y - CameraRect.y;

            Vector3 ColliderPos = screenPlayer;

            bool clamped = false;

            if (ColliderLeftLength < 0)
            {
                ColliderPos.x = CameraRect.x;
                clamped = true;
            }
            else if (ColliderLeftLength > CameraRect.width)
            {
                ColliderPos.x = CameraRect.xMax;
                clamped = true;
            }

            if (ColliderForwardLength < 0)
            {
                ColliderPos.y = CameraRect.y;
                clamped = true;
            }
            else if (ColliderForwardLength > CameraRect.height)
            {
                ColliderPos.y = CameraRect.yMax;
                clamped = true;
            }

            if (!clamped)
            {
                _camera.transform.position = lastPos;
                return;
            }

            Ray screenray = _camera.ViewportPointToRay(new Vector3(ColliderPos.x, ColliderPos.y, _camera.nearClipPlane));
            Plane court = new Plane(new Vector3(0, 1, 0), new Vector3(0, 0, 0));
            float enter;

            if (court.Raycast(screenray, out enter))
            {
                Vector3 worldPos = screenray.GetPoint(enter);
                targetpos = targetpos - (worldPos - player.position);
            }

            _camera.transform.position = lastPos;
        }

        #endregion
    }
}
