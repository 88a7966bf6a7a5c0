/*
 * Positions a match camera from a fixed origin pose, offset by where the player and the ball are.
 * Step first resets targetpos and targetrot to the origin pose. The enabled adjusters then run in
 * a fixed order: height from the player–ball x gap, tilt from the z gap, x/z from both positions
 * relative to the field center, and finally a search that nudges the camera until the player's
 * viewport point falls inside CameraRect. The camera is then blended toward that target by xspeed
 * and yspeed on each call, while Sync snaps it there directly.
 */
using UnityEngine;
using Game.Cameras;

namespace Game.Cameras
{
    public class MCamera0 : CameraBase
    {
        /// <summary>
        /// Built from the originR Euler angles in Init, so Init must run before Sync or Step; until
        /// then it keeps its default value.
        /// </summary>
        private Quaternion originRot;
        /// <summary>
        /// Compared against WorldToViewportPoint output, so it is in viewport units, where 0..1
        /// spans the screen on each axis.
        /// </summary>
        public Rect CameraRect;

        public Vector3 originPos;
        public Vector3 originR;

        //camera的Y轴
        public float deltaX;
        /// <summary>
        /// Dead zone for adjustCameraY: while the absolute player–ball x gap is at most StartX, the
        /// height stays at originPos.y.
        /// </summary>
        public float StartX;

        //camera的rot.z
        public float deltaZ;
        public float StartZ;

        /// <summary>
        /// Lower bound on the tilt's Euler x, compared against eulerAngles, which Unity reports in
        /// the 0..360 degree range.
        /// </summary>
        public float MinRZ;

        public bool enableAdjustCameraY = true;
        public bool enableAdjustCameraR = true;
        public bool enableAdjustXZ = true;
        public bool enableAdjust = true;

        //camera的z and x随着球的变化
        public float Za;
        public float Zb;
        public float Xa;
        public float Xb;

        //camear的z and x的范围值
        public float Zmax;
        /// <summary>
        /// Bounds applied by adjustXZ after the weighted offsets are summed.
        /// </summary>
        public float Zmin;
        public float Xmax;
        public float Xmin;

        Vector3 screenPlayer;
        Vector3 diff;
        /// <summary>
        /// Scratch target that each adjuster reads and overwrites in turn, so a later adjuster
        /// works from what the earlier ones produced.
        /// </summary>
        Vector3 targetpos;
        Quaternion targetrot;

        public override void Init(Transform player, Transform ball)
        {
            base.Init(player, ball);

            this.originRot = Quaternion.Euler(this.originR);
        }

        #region override API
        /// <summary>
        /// Starts from the origin pose so Step's blend begins there, then overwrites the camera
        /// with the unblended target so the view jumps straight to it.
        /// </summary>
        public override void Sync()
        {
            _camera.transform.position = originPos;
            _camera.transform.rotation = originRot;

            Step();

            _camera.transform.position = targetpos;
            _camera.transform.rotation = targetrot;
        }

        /// <summary>
        /// Adjusters are separately switchable, and with all of them off the camera simply eases
        /// back to the origin pose.
        /// </summary>
        protected override void Step()
        {
            _camera.fieldOfView = this.fov;

            // Player minus ball, read by adjustCameraY (x part) and adjustCameraR (z part).
            diff = player.position - ball.position;
            targetpos = this.originPos;
            targetrot = this.originRot;

            if (this.enableAdjustCameraY)
            {
                adjustCameraY();
            }

            if (this.enableAdjustCameraR)
            {
                adjustCameraR();
            }

            if (this.enableAdjustXZ)
            {
                adjustXZ();
            }

            // Runs last because it tests the position that the earlier adjusters produced.
            if (this.enableAdjust)
            {
                adjust();
            }

            // The blend fraction is applied per call and is not scaled by frame time; for example,
            // an xspeed of 0.1 closes 10% of the remaining gap on each call.
            _camera.transform.position = Vector3.Lerp(_camera.transform.position, targetpos, this.xspeed);
            _camera.transform.rotation = Quaternion.Lerp(_camera.transform.rotation, targetrot, this.yspeed);
        }

        /*
         *  多运动员只考虑两个个体：
         *  球员，球
         *  
         */

        //根据双方运动员在X轴的遥控情况来调整Y的数值
        private void adjustCameraY()
        {
            // Example: diff.x = -5, StartX = 2, deltaX = 0.5 and originPos.y = 10 give abs = 3 and
            // a height of 11.5.
            float abs = Mathf.Abs(diff.x) - StartX;
            if (abs <= 0)
            {
                return;
            }
            float delta = originPos.y + abs * deltaX;
            Vector3 pos = targetpos;
            pos.y = delta;
            targetpos = pos;
        }

        //根据双方运动员在Z轴的遥控情况来调整R.z的数值
        private void adjustCameraR()
        {
            float absz = Mathf.Abs(diff.z) - StartZ;
            if (absz <= 0)
            {
                return;
            }
            //离开办公区再按比例加大旋转
            float deltaz = absz * deltaZ;
            // The extra pitch is applied in the camera's own frame after originRot and grows
            // linearly with the z gap beyond StartZ.
            targetrot = originRot * Quaternion.Euler(deltaz, 0, 0);

            if (targetrot.eulerAngles.x < MinRZ)
            {
                // Rebuilds the rotation from MinRZ together with the origin's y and z angles,
                // discarding the computed pitch.
                targetrot = Quaternion.Euler(MinRZ, originR.y, originR.z);
            }
        }

        private void adjustXZ()
        {
            //摄像机根据球与本方队员的位置做相应的调整
            float halfx = MatchUtil.FieldSize.x * 0.5f;
            // FieldSize.y is the field's extent along world z, so halfz is the center line across
            // the length of the field.
            float halfz = MatchUtil.FieldSize.y * 0.5f;

            // Example: with the ball at the center and the player 4 units past it, a Zb of 0.5
            // gives originPos.z + 2 before clamping.
            float TargetZ = originPos.z + (ball.position.z - halfz) * Za + (player.position.z - halfz) * Zb;
            float TargetX = originPos.x + (ball.position.x - halfx) * Xa + (player.position.x - halfx) * Xb;

            TargetX = Mathf.Clamp(TargetX, Xmin, Xmax);
            TargetZ = Mathf.Clamp(TargetZ, Zmin, Zmax);

            Vector3 pos = targetpos;
            pos.x = TargetX;
            pos.z = TargetZ;

            // Keeps the player in front of the lens: if the camera faces -z while the player is at
            // larger z, it moves to 0.1 beyond the player, and the mirror case does the same.
            if (player.position.z > pos.z)
            {
                if (_camera.transform.forward.z < 0)
                {
                    pos.z = player.position.z + 0.1f;
                }
            }
            else if (player.position.z < pos.z)
            {
                if (_camera.transform.forward.z > 0)
                { pos.z = player.position.z - 0.1f; }
            }

            targetpos = pos;
        }

        /// <summary>
        /// Clamps the player's viewport point to CameraRect, casts that clamped point onto the
        /// ground, and shifts targetpos by the ground offset so the player would sit on the
        /// rectangle's edge; it returns early when no clamp was needed.
        /// </summary>
        private void _adjust()
        {
            _camera.transform.position = targetpos;

            screenPlayer = _camera.WorldToViewportPoint(player.position);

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
                return;
            }

            Ray screenray = _camera.ViewportPointToRay(new Vector3(ColliderPos.x, ColliderPos.y, _camera.nearClipPlane));
            // Ground plane at y = 0 with an up normal; if the ray misses it, targetpos is left as
            // it was.
            Plane court = new Plane(new Vector3(0, 1, 0), new Vector3(0, 0, 0));
            float enter;

            if (court.Raycast(screenray, out enter))
            {
                Vector3 worldPos = screenray.GetPoint(enter);
                targetpos = targetpos - (worldPos - player.position);
            }
        }

        //判断显示屏蔽框是否在视野的感应区域。
        private void adjust()
        { //碰撞检测 
            // The real position is saved and restored afterwards because Step blends from the
            // camera's current position once adjust returns.
            Vector3 rawpos = _camera.transform.position;
            _camera.transform.position = targetpos;

            // Serves both as a tolerance band around CameraRect, in viewport units, and as the
            // gain on each corrective step.
            float visualguard = 0.15f;

            int i = 0;
            // At most 400 corrections; if the player is still outside the band by then, the last
            // tried position is kept as the target.
            while (i++ < 400)
            {
                // The viewport test uses the camera's current rotation, because targetrot is not
                // applied during this search.
                screenPlayer = _camera.WorldToViewportPoint(player.position);

                Vector3 ColliderLeftVector = new Vector3(Mathf.Sign(_camera.transform.right.normalized.x), 0, 0);
                float ColliderLeftLength = screenPlayer.x - CameraRect.x;

                Vector3 ColliderForwardVector = new Vector3(0, 0, Mathf.Sign(_camera.transform.forward.normalized.z));
                float ColliderForwardLength = screenPlayer.y - CameraRect.y;

                bool inside = true;

                if (ColliderLeftLength < -visualguard || ColliderLeftLength > CameraRect.width + visualguard)
                {
                    Vector3 pos = _camera.transform.position;
                    // Example: CameraRect.x = 0.2, width 0.6 and screenPlayer.x = 1.2 give a
                    // length of 1.0, which is above 0.75, so x moves by 0.15 world units along the
                    // sign of right.x.
                    pos.x += ColliderLeftVector.x * ColliderLeftLength * visualguard;
                    _camera.transform.position = pos;
                    inside = false;
                }

                if (ColliderForwardLength < -visualguard || ColliderForwardLength > CameraRect.height + visualguard)
                {
                    Vector3 pos = _camera.transform.position;
                    // Moves along world z in the direction of the sign of forward.z, scaled the
                    // same way as the x correction.
                    pos.z += ColliderForwardVector.z * ColliderForwardLength * visualguard;
                    _camera.transform.position = pos;
                    inside = false;
                }

                if (inside)
                {
                    break;
                }
            }

            targetpos = _camera.transform.position;
            _camera.transform.position = rawpos;
        }
        #endregion
    }
}
