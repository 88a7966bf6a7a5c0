/*
 * Chooses which replay camera to show from the area of the field that the ball is in. The
 * constructor scales seven reference areas to the current field size, puts a follow camera on the
 * fourth child and look-at cameras on the others, and Init hands each camera the player and ball
 * before disabling them all. Each Update looks up the ball's area and, unless the delay protector
 * is holding, activates and syncs that area's camera. For the middle camera it first sets a
 * goal-side offset chosen from AtkDirection and IsHome.
 */
using System;
using UnityEngine;
using Game.Cameras;

namespace Game.Cameras
{
    public class ReplayCameraController
    {

        /// <summary>
        /// 允许摄像轻微旋转的区域
        /// </summary>
        public Rect[] FieldRects;

        /// <summary>
        /// 0 自己是进攻方， 1 自己是防守方
        /// </summary>
        public int AtkDirection;

        private Transform player;
        private Transform ball;
        private Transform replayCameraRoot;

        private CameraBase[] allcamera = null;
        private CameraBase currentCamera = null;
        /// <summary>
        /// Checked on every Update to hold back switches, and Reset is called after each switch.
        /// </summary>
        private DelayProtector protecter;

        /// <summary>
        /// Reference field size in which the area coordinates are written; the constructor scales
        /// them by the real FieldSize against this.
        /// </summary>
        public readonly Vector2 DefaultFieldSize = new Vector2(33.2f, 46.2f);
        public Rect[] DefaultFieldRects = new Rect[]{
                new Rect(7.2f, -2.0f, 19.2f, 10.0f),
                new Rect(26.2f, 0.0f, 7f, 23.1f),
                new Rect(0.0f, 0.0f, 7f, 23.1f),
                new Rect(7.2f, 8.0f, 19.2f, 30.2f),
                new Rect(26.2f, 23.1f, 7f, 23.1f),
                new Rect(0.0f, 23.1f, 7f, 23.1f),
                new Rect(7.2f, 38.2f, 19.2f, 10.0f)
            };

        /// <summary>
        /// Offset and angles given to the middle follow camera; the opposite side uses the negated
        /// z and a yaw turned by 180 degrees.
        /// </summary>
        public Vector3 GoalPos = new Vector3(0f, 6.7f, -12.83f);
        public Vector3 GoalRot = new Vector3(20.69f, 0, 0);

        /// <summary>
        /// One-based camera number, so index 3 is both the follow camera and the area returned when
        /// no rectangle matches.
        /// </summary>
        private int MIDDLECAMERA = 4;

        public ReplayCameraController(Transform ReplayCameraRoot)
        {
            this.replayCameraRoot = ReplayCameraRoot;

            // Example: a FieldSize.x of 16.6 gives scalex 0.5, so the first area starts at x 3.6
            // with width 9.6.
            float scalex = MatchUtil.FieldSize.x / DefaultFieldSize.x;
            float scaley = MatchUtil.FieldSize.y / DefaultFieldSize.y;

            FieldRects = new Rect[] {
                new Rect(7.2f * scalex, -2.0f * scaley, 19.2f * scalex, 10.0f * scaley),
                new Rect(26.2f* scalex, 0.0f* scaley, 7f* scalex, 23.1f* scaley),
                new Rect(0.0f* scalex, 0.0f* scaley, 7f* scalex, 23.1f* scaley),
                new Rect(7.2f* scalex, 8.0f* scaley, 19.2f* scalex, 30.2f* scaley),
                new Rect(26.2f* scalex, 23.1f* scaley, 7f* scalex, 23.1f* scaley),
                new Rect(0.0f* scalex, 23.1f* scaley, 7f* scalex, 23.1f* scaley),
                new Rect(7.2f* scalex, 38.2f* scaley, 19.2f* scalex, 10.0f* scaley)
            };

            allcamera = new CameraBase[ReplayCameraRoot.childCount];
            for (int i = 0; i < ReplayCameraRoot.childCount; i++)
            {
                CameraBase camera;

                // Child i is looked up by the name "_Camera_" plus i + 1, so allcamera[i] lines up
                // with FieldRects[i].
                GameObject goCamera = ReplayCameraRoot.Find("_Camera_" + (i + 1)).gameObject;
                if (i == MIDDLECAMERA - 1)
                {
                    camera = goCamera.AddComponent<FollowCamera>();
                }
                else
                {
                    camera = goCamera.AddComponent<LookAtCamera>();
                }

                //调整摄像机的速度到需要的水平
                camera.xspeed = 0.01f;
                camera.yspeed = 0.01f;
                allcamera[i] = camera;
            }

            protecter = new DelayProtector(2f);
        }

        public void Init( Transform player, Transform ball)
        {
            this.player = player;
            this.ball = ball;

            foreach (var camera in allcamera)
            {
                camera.Init(player, ball);
                camera.target = ball;
            }

            // All cameras start inactive and currentCamera is cleared, so the first Update that
            // passes its checks activates one.
            DisableAll();
        }

        public void Reset()
        {
            protecter.Start();
        }

        public void Update()
        {
            protecter.Update();
            // Read before the protector check, so the area is computed on every call even when no
            // switch can follow.
            int area = this.CurrentArea;

            if (area == -1)
            {
                return;
            }

            if (protecter.InProtect)
            {
                return;
            }

            // Nothing changes while the ball stays in the area of the camera already showing.
            if (currentCamera == allcamera[area])
            {
                return;
            }

            if (currentCamera != null)
            {
                currentCamera.gameObject.SetActive(false);
            }

            currentCamera = allcamera[area];

            if (area == MIDDLECAMERA - 1)
            {
                var fcamera = currentCamera as FollowCamera;
                // The goal-side offset is used when this side attacks and is home, or defends and
                // is away; every other combination gets the mirrored offset.
                if ((AtkDirection == 0 && Singleton<MatchData>.Instance.IsHome) || (AtkDirection == 1 && !Singleton<MatchData>.Instance.IsHome))
                {
                    fcamera.RelativePos = GoalPos;
                    fcamera.RelativeRot = GoalRot;
                }
                else
                {
                    fcamera.RelativePos = new Vector3(GoalPos.x, GoalPos.y, -GoalPos.z);
                    fcamera.RelativeRot = new Vector3(GoalRot.x, GoalRot.y + 180f, GoalRot.z);
                }
            }

            currentCamera.gameObject.SetActive(true);
            // Sync is called right after activation so the new camera shows its target pose at
            // once.
            currentCamera.Sync();

            protecter.Reset();
        }
 
        public void DisableAll()
        {
            this.currentCamera = null;
            foreach (var camera in allcamera)
            {
                camera.gameObject.SetActive(false);
            }
        }

        public int CurrentArea
        {
            get
            {
                // Works on the ball's ground position, with world x as x and world z as y.
                Vector3 pos = ball.position;
                Vector2 pos2D = new Vector2(pos.x, pos.z);
                for (int i = 0; i < FieldRects.Length; i++)
                {
                    Rect r = this.FieldRects[i];
                    // Areas touch and overlap, so the first match wins; Rect.Contains includes the
                    // min edge and excludes the max edge, so z = 8 falls in area 3, not area 0.
                    if (r.Contains(pos2D))
                    {
                        return i;
                    }
                }
                // Positions outside every area fall back to the middle camera, so this property
                // never returns -1.
                return MIDDLECAMERA - 1;
            }
        }
    }
}
