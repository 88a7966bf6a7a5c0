/*
 * Owns the match cameras under the scene's Cameras object: two in-play controllers that share the
 * MatchCamera object and are picked by the camera mode setting, a FollowCamera for goals, and a
 * replay controller. InitMatch must run first to find and create them. Init then loads per-scene
 * config, mirrors it when the local side is not home, hands it to the controllers along with the
 * player and ball transforms, and starts the play view. GoMatch, GoGoal and GoReplay switch views,
 * each first disabling the others, and Update ticks the replay and tracks which camera is active.
 */
using UnityEngine;
using TsiU;
using Game.Cameras;

namespace Game {
	public class MatchCameraManager : Singleton<MatchCameraManager> {
        
        public float fov = 0;
		/// <summary>
		/// 相对坐标
		/// </summary>
		public Vector3 RelativePos;
		public Vector3 RelativeOri;

		/// <summary>
		/// RelativePos through RelativePos5 and their Ori pairs are loaded from mode1 config in
		/// Init and passed to MCamera1, mirrored for away matches.
		/// </summary>
		public Vector3 RelativePos1;
		public Vector3 RelativeOri1;

        public Vector3 RelativePos2;
        public Vector3 RelativeOri2;

        public Vector3 RelativePos3_1;
        public Vector3 RelativeOri3_1;

        public Vector3 RelativePos3;
		public Vector3 RelativeOri3;

		public Vector3 RelativePos4;
		public Vector3 RelativeOri4;

		public Vector3 RelativePos5;
		public Vector3 RelativeOri5;

        /// <summary>
        /// Set by GoMatch, GoGoal, GoReplay and Disable; Update reads it.
        /// </summary>
        public MatchCameraStatus CurrentStatus;

        public Camera MainCamera{get{return _MainCamera;}}
		/// <summary>
		/// Always the MCamera0 camera, even when camera mode 1 is in use.
		/// </summary>
		public Camera MatchCamera{get{return _MatchCamera.Cam;}}


        /// <summary>
        /// 球员
        /// </summary>
        public Transform player;
        /// <summary>
        /// 球
        /// </summary>
        public Transform ball;
        
        private Transform CameraRoot;
        private CameraBase _MatchCamera;
		private CameraBase _MatchCamera1;
		
        private CameraBase OutMatchCamera;//比赛过场时使用的相机
        private ReplayCameraController ReplayController;//重播相机


		/// <summary>
		/// 所有相机的集合
		/// </summary>
        private Camera[] AllCams;

        private Camera _MainCamera;

        /// <summary>
        /// Init overwrites these defaults from mode0 config; xspeed and yspeed below are not
        /// overwritten, and they feed the follow camera.
        /// </summary>
        public Rect CameraRect = new Rect(0.2f, 0.3f, 0.6f, 0.4f);
        public Vector3 originPos = new Vector3(16.5f, 9.5f, 38);
        public Vector3 originR = new Vector3(30, 180, 0);
        public float deltaX = 0.15f;//每回合右移
        public float StartX = 5f;//初始位置
        public float deltaZ = -0.3f;//每回合推进
        public float StartZ = 10f;
        public float MinRZ = 25;//最小回合数
		
        public float Za = 0.8f;
        public float Zb = 0.5f;

        public float Xa = 0.5f;
        public float Xb = 0.5f;

        public float Zmax = 57f;
        public float Zmin = 25f;
        public float Xmax = 25;
        public float Xmin = 6f;
		
		/// <summary>
		/// Follow-camera offset and rotation for goals, mirrored by GoGoal for the other end.
		/// </summary>
		public Vector3 GoalPos = new Vector3(-0.4f,4.59f,-13.2f);
		public Vector3 GoalRot = new Vector3(10.65f,0,0);

        public float xspeed = 0.1f;
        public float yspeed = 0.1f;

        public float MIN_DIST = 3f;


		public void InitMatch () 
		{
			CameraRoot = GameObject.Find ("Cameras").transform;

			// Both in-play controllers go on one object, so deactivating it stops both;
			// SwitchCamera decides which one is enabled.
			_MatchCamera = CameraRoot.Find ("MatchCamera").gameObject.AddComponent<MCamera0> ();
            _MatchCamera1 = CameraRoot.Find("MatchCamera").gameObject.AddComponent<MCamera1>();
            
            OutMatchCamera = CameraRoot.Find("OutMatchCamera").gameObject.AddComponent<FollowCamera>();
			
            ReplayController = new ReplayCameraController(CameraRoot.Find("ReplayCamera"));
			
			// Includes inactive cameras so SearchUsedCamera can scan all of them; DisableAll then
			// leaves nothing shown until Init runs.
			AllCams = CameraRoot.GetComponentsInChildren<Camera> (true);
			DisableAll ();
		}

        public void SwitchCamera()
        {
            // Mode 1 uses MCamera1; any other mode uses MCamera0.
            if (PlayerSetting.Instance.CameraMode == 1)
            {
                _MatchCamera.enabled = false;
                _MatchCamera1.enabled = true;
            }
            else
            {
                _MatchCamera.enabled = true;
                _MatchCamera1.enabled = false;
            }
        }

		public void Init()
		{
		    GameCfg.SceneConfig scfg = GameCfg.GameConfig.camera.GetSceneCfg(SceneMgr.Instance.CurScene);

            #region 第一个相机的参数获取
		    CameraRect = scfg.GetSceneF4("camrect","mode0");
            originPos = scfg.GetSceneF3("oripos", "mode0");
		    originR = scfg.GetSceneF3("orirot", "mode0");
		    deltaX = scfg.GetSceneF1("deltax", "mode0");
		    StartX = scfg.GetSceneF1("startx", "mode0");
		    deltaZ = scfg.GetSceneF1("deltaz", "mode0");
		    StartZ = scfg.GetSceneF1("startz", "mode0");
		    MinRZ = scfg.GetSceneF1("minrz", "mode0");

		    Za = scfg.GetSceneF1("za", "mode0");
		    Zb = scfg.GetSceneF1("zb", "mode0");
		    Xa = scfg.GetSceneF1("xa", "mode0");
		    Xb = scfg.GetSceneF1("xb", "mode0");
		    Zmax = scfg.GetSceneF1("zmax", "mode0");
		    Zmin = scfg.GetSceneF1("zmin", "mode0");
		    Xmax = scfg.GetSceneF1("xmax", "mode0");
		    Xmin = scfg.GetSceneF1("xmin", "mode0");
            #endregion

            #region 第二个相机的参数获取
		    RelativePos = scfg.GetSceneF3("oripos0", "mode1");
            RelativeOri = scfg.GetSceneF3("orirot0", "mode1");

            RelativePos1 = scfg.GetSceneF3("oripos1", "mode1");
            RelativeOri1 = scfg.GetSceneF3("orirot1", "mode1");

            RelativePos2 = scfg.GetSceneF3("oripos2", "mode1");
            RelativeOri2 = scfg.GetSceneF3("orirot2", "mode1");

            RelativePos3 = scfg.GetSceneF3("oripos3", "mode1");
            RelativeOri3 = scfg.GetSceneF3("orirot3", "mode1");

            RelativePos3_1 = scfg.GetSceneF3("oripos3_1", "mode1");
            RelativeOri3_1 = scfg.GetSceneF3("orirot3_1", "mode1");

            RelativePos4 = scfg.GetSceneF3("oripos4", "mode1");
            RelativeOri4 = scfg.GetSceneF3("orirot4", "mode1");

            RelativePos5 = scfg.GetSceneF3("oripos5", "mode1");
            RelativeOri5 = scfg.GetSceneF3("orirot5", "mode1");
            #endregion

            var m0 = _MatchCamera as MCamera0;
		    // Each controller gets its own fov from its mode's config.
		    m0.fov = scfg.GetSceneF1("fov", "mode0");

		    // IsHome decides whether config values are used as they are or mirrored to the other
		    // end.
		    if (MatchData.Instance.IsHome)
		    {
                m0.originPos = originPos;
                m0.originR = originR;
                m0.Zmin = Zmin;
                m0.Zmax = Zmax;
                m0.Xmin = Xmin;
                m0.Xmax = Xmax;
            }
            else{
                // The away side mirrors along the field length: origin z becomes FieldSize.y - z,
                // yaw turns by 180, and the Z bounds swap, so with a length of 100, Zmin 25 and
                // Zmax 57 become 43 and 75. The X bounds mirror across the width, though origin x
                // stays the same.
                m0.originPos = new Vector3(originPos.x, originPos.y, MatchUtil.FieldSize.y - originPos.z);
                m0.originR = new Vector3(originR.x, originR.y - 180, originR.z);

                m0.Zmin = MatchUtil.FieldSize.y - Zmax;
                m0.Zmax = MatchUtil.FieldSize.y - Zmin;
                m0.Xmin = MatchUtil.FieldSize.x - Xmax;
                m0.Xmax = MatchUtil.FieldSize.x - Xmin;
            }
            
            m0.CameraRect = CameraRect;
		    m0.deltaX = deltaX;
		    m0.StartX = StartX;
		    m0.deltaZ = deltaZ;
		    m0.StartZ = StartZ;
		    m0.MinRZ = MinRZ;
		    m0.Za = Za;
		    m0.Zb = Zb;
		    m0.Xa = Xa;
		    m0.Xb = Xb;
            m0.xspeed = scfg.GetSceneF1("xspeed", "mode0");
            m0.yspeed = scfg.GetSceneF1("yspeed", "mode0");

            var m1 = _MatchCamera1 as MCamera1;
            // Which side the local player attacks, taken from the local player's id.
            m1.side = MatchData.Instance.GetAttackSide(MatchData.Instance.SelfPlayer.player_id);
            m1.fov = scfg.GetSceneF1("fov", "mode1");

            if (MatchData.Instance.IsHome)
            {
                m1.RelativePos = RelativePos;
                m1.RelativeOri = RelativeOri;

                m1.RelativePos1 = RelativePos1;
                m1.RelativeOri1 = RelativeOri1;

                m1.RelativePos2 = RelativePos2;
                m1.RelativeOri2 = RelativeOri2;

                m1.RelativePos3 = RelativePos3;
                m1.RelativeOri3 = RelativeOri3;

                m1.RelativePos3_1 = RelativePos3_1;
                m1.RelativeOri3_1 = RelativeOri3_1;

                m1.RelativePos4 = RelativePos4;
                m1.RelativeOri4 = RelativeOri4;

                m1.RelativePos5 = RelativePos5;
                m1.RelativeOri5 = RelativeOri5;
            }
            else {
                // These offsets are relative, so mirroring only negates z and adds 180 to yaw,
                // with no field size involved.
                m1.RelativePos = new Vector3(RelativePos.x, RelativePos.y, -RelativePos.z);
                m1.RelativeOri = new Vector3(RelativeOri.x, RelativeOri.y+180, RelativeOri.z);

                m1.RelativePos1 = new Vector3(RelativePos1.x, RelativePos1.y, -RelativePos1.z);
                m1.RelativeOri1 = new Vector3(RelativeOri1.x, RelativeOri1.y+180, RelativeOri1.z);

                m1.RelativePos2 = new Vector3(RelativePos2.x, RelativePos2.y, -RelativePos2.z);
                m1.RelativeOri2 = new Vector3(RelativeOri2.x, RelativeOri2.y+180, RelativeOri2.z);

                m1.RelativePos3 = new Vector3(RelativePos3.x, RelativePos3.y, -RelativePos3.z);
                m1.RelativeOri3 = new Vector3(RelativeOri3.x, RelativeOri3.y+180, RelativeOri3.z);

                m1.RelativePos3_1 = new Vector3(RelativePos3_1.x, RelativePos3_1.y, -RelativePos3_1.z);
                m1.RelativeOri3_1 = new Vector3(RelativeOri3_1.x, RelativeOri3_1.y + 180, RelativeOri3_1.z);

                m1.RelativePos4 = new Vector3(RelativePos4.x, RelativePos4.y, -RelativePos4.z);
                m1.RelativeOri4 = new Vector3(RelativeOri4.x, RelativeOri4.y+180, RelativeOri4.z);

                m1.RelativePos5 = new Vector3(RelativePos5.x, RelativePos5.y, -RelativePos5.z);
                m1.RelativeOri5 = new Vector3(RelativeOri5.x, RelativeOri5.y+180, RelativeOri5.z);
            }
            
            m1.xspeed = scfg.GetSceneF1("xspeed", "mode1");
            m1.yspeed = scfg.GetSceneF1("yspeed", "mode1");

            #region 常规参数直接赋值
            var catchCamera = OutMatchCamera as FollowCamera;
		    // Follow camera speeds come from the field defaults, not from config.
		    catchCamera.xspeed = xspeed;
		    catchCamera.yspeed = yspeed;
		    #endregion

            // player and ball must be assigned before Init, because each controller receives them
            // here.
            _MatchCamera.Init(player, ball);
            _MatchCamera1.Init(player, ball);
            OutMatchCamera.Init(player, ball);
			// The follow camera targets the player until GoGoal retargets it.
			OutMatchCamera.target = player;
            ReplayController.Init(player, ball);

		    // Reactivates the root, which Disable switches off.
		    CameraRoot.gameObject.SetActive(true);

            GoMatch();
		}

        public void GoMatch()
        {
            // SwitchCamera sets component enabled flags, which persist while DisableAll
            // deactivates the shared object and the next line reactivates it.
            SwitchCamera();
            CurrentStatus = MatchCameraStatus.Playing;
            DisableAll();
            _MatchCamera.gameObject.SetActive(true);
            // Both controllers are synced, whichever one is enabled.
            _MatchCamera.Sync();
            _MatchCamera1.Sync();
        }

        public void GoGoal(int goalDirection, Transform target)
        {
            CurrentStatus = MatchCameraStatus.Goal;
            DisableAll();
            OutMatchCamera.gameObject.SetActive(true);
			// The follow camera starts from the play camera's pose.
			OutMatchCamera.transform.position = _MatchCamera.transform.position;
			OutMatchCamera.transform.rotation = _MatchCamera.transform.rotation;
			var catchCamera = OutMatchCamera as FollowCamera;
			catchCamera.target = target;

			
			// Unmirrored goal offsets are used for direction 0 at home or direction 1 away;
			// GoalCut passes 0 when the local team scored.
			if((goalDirection == 0 && MatchData.Instance.IsHome) || (goalDirection == 1 && !MatchData.Instance.IsHome) )
			{
				catchCamera.RelativePos = GoalPos;
				catchCamera.RelativeRot = GoalRot;
			}
			else
			{
				catchCamera.RelativePos = new Vector3(GoalPos.x, GoalPos.y, -GoalPos.z);
				catchCamera.RelativeRot = new Vector3(GoalRot.x, GoalRot.y + 180, GoalRot.z);
			}
        }

        /// <summary>
        /// No camera object is activated here; the replay controller is reset and updated once, and
        /// then Update keeps ticking it while the status is Replay.
        /// </summary>
        public void GoReplay(int goalDirection)
        {
            CurrentStatus = MatchCameraStatus.Replay;

            DisableAll();
            
            ReplayController.AtkDirection = goalDirection;
            ReplayController.Reset();
            ReplayController.Update();
            Debuger.Log("使用回放相机");
        }

        public void Disable()
        {
            DisableAll();
            CurrentStatus = MatchCameraStatus.None;
			// Also hides the root, unlike DisableAll; Init turns it back on.
			CameraRoot.gameObject.SetActive(false);
        }

		/// <summary>
		/// Deactivates every view but leaves the root active.
		/// </summary>
		private void DisableAll()
		{
            ReplayController.DisableAll();
            OutMatchCamera.gameObject.SetActive(false);
			_MatchCamera.gameObject.SetActive (false);
		}

        private Camera SearchUsedCamera()
        {
            // Returns the first active camera in child order, falling back to the MCamera0 camera
            // when none is active.
            foreach (Camera cam in AllCams)
            {
                if (cam.gameObject.activeInHierarchy)
                    return cam;
            }
            return _MatchCamera.Cam;
        }

        public void Update()
        {
            if (CurrentStatus == MatchCameraStatus.Replay)
            {
                ReplayController.Update();
            }
            
            // MainCamera stays null until Update first runs, and it is refreshed on every call.
            _MainCamera = SearchUsedCamera();

        }
		
	}
}
