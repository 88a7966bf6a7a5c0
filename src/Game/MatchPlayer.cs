/*
 * Drives one networked match player from server data. SetMovementEvent and PlayAction only queue
 * events. UpdateEvent consumes movement events on a ping-aware schedule and turns each one into a
 * motion-plan segment plus pending base-layer and upper-layer animation requests. UpdateAnimation
 * applies those requests to the Animator, places the transform by sampling the plan, and feeds the
 * resulting velocity into blend parameters. UpdateController acts only for the local player and
 * sends input messages to the server. CreatePlayer calls init before anything else, because init
 * allocates the queues and UserControl that every update method uses.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using TsiU;
using GCore;
using RennoTro; 
using message;
namespace Game
{
    public class MatchPlayer : MonoBehaviour, IEntity, IPlayer
    {
        /// <summary>
        /// Animator layer indices. UpdateAnimation switches the upper layer's weight between 0 and
        /// 1, and MatchReplayer reads the same indices when recording and replaying.
        /// </summary>
        public static readonly int BASE_LAYER = 0;
        public static readonly int UPPER_LAYER = (BASE_LAYER +1);
        /// <summary>
        /// UpdateController checks these action buttons every call, in this order, for press and
        /// release edges.
        /// </summary>
        private static readonly int[] KEY_LIST = new int[] { UserControlKey.ACTION1, UserControlKey.ACTION2, UserControlKey.ACTION3, UserControlKey.ACTION4 };
        public ulong ID { get; private set; }
        public int PlayerID { get; private set; }
        public PlayerPos PlayerPos { get; private set; }
        public string Name { get; private set; }
        public bool IsAI { get; private set; }
        /// <summary>
        /// -1 means no base-layer state has been cross-faded yet. For an Action motion, UpdateEvent
        /// then falls back to requesting 9000.
        /// </summary>
        private int _currentAnimation = -1;
        private int _currentUpperAnimation = -1;
        private Animator _animator;
        /// <summary>
        /// Hand-off from UpdateEvent to UpdateAnimation: a value of 0 or more names the base-layer
        /// state to play next, and UpdateAnimation resets it to -1 once consumed.
        /// </summary>
        private int _pendingAnimationRequest;
        /// <summary>
        /// A positive value requests that upper-layer state. A negative value asks for state 9000
        /// with the upper layer weighted to 0. Zero means the request has already been applied.
        /// </summary>
        private int _pendingUpperAnimationRequest;
        /// <summary>
        /// Server timestamp of the last consumed movement event, in the units that UpdateEvent
        /// divides by 1000 to get seconds. 0 marks a fresh start after init, Reset or a backlog
        /// flush.
        /// </summary>
        private int _lastMovementTimestamp;
        /// <summary>
        /// Value of MatchTimer.LastGameTime before which UpdateEvent will not consume another
        /// movement event.
        /// </summary>
        private float _nextRetrieveEventTimestamp;
        /// <summary>
        /// Latest sample from the motion plan. GetVelocity and the animator speed parameters read
        /// its velocity.
        /// </summary>
        private SpatialAttributes _phyxAttribute;
        private MotionPlan _motionPlan; 
        private UserControl _userControl;
        private Queue<MovementEvent> _cachedMovementEvent;
        private Queue<AnimationEvent> _cachedAnimationEvent;
        public float[] UserControlRawDataCache
        {
            get { return _userControl.RawDataCache; }
            private set { }
        }
        private Transform _spine;
        public Vector3 CenterPos
        {
            get
            { 
                // The spine transform is looked up once and cached, so later reads skip the
                // hierarchy search.
                if (_spine == null) 
                    _spine = transform.Find ("Bip001/Bip001 Pelvis/Bip001 Spine");

                return _spine.position;
            }
        }
        public static MatchPlayer CreatePlayer(ulong id, int playerId, string name, bool isAI)
        {
            // The `as GameObject` cast yields null if the instantiated object is not a GameObject,
            // which triggers the early null return below.
            GameObject rawPlayer = UnityEngine.Object.Instantiate(ResMgr.Instance.GetObj(MatchUtil.GetPlayerModel(playerId), true)) as GameObject;
            if (rawPlayer == null)
            {
                return null;
            }

            GameObject container = GameStarter.instance.GetMatchContainer();
            rawPlayer.transform.parent = container.transform;

            MatchPlayer player = rawPlayer.AddComponent<MatchPlayer>();
            // Must run before the identity fields are used by any update, since it creates the
            // queues, UserControl and cached Animator.
            player.init();

            player.ID = id;
            player.IsAI = isAI;
            player.PlayerID = playerId;
			player.PlayerPos = MatchData.Instance.GetPos(playerId);
            player.Name = name;

            rawPlayer.AddComponent<PlayerSkin>();
            rawPlayer.AddComponent<MatchPlayerEffect>();

            var outMatchPlayer = rawPlayer.AddComponent<OutMatchPlayer>();
            outMatchPlayer.Init();
            return player;
        }
		/// <summary>
		/// Discards queued events and restarts the plan as a zero-duration, zero-velocity segment
		/// at the current transform, so the player holds still until new events arrive. Both
		/// pending requests become 9000 and both current values -1, so the next UpdateAnimation
		/// cross-fades both layers to state 9000.
		/// </summary>
		public void Reset()
		{
			_cachedMovementEvent.Clear ();
			updateMotionPlan (new TimeAbs (TSingleton<MatchTimer>.Instance.LastGameTime), transform.position, transform.forward, Vector3.zero, 0);
			_cachedAnimationEvent.Clear ();
			_nextRetrieveEventTimestamp = 0;
			_lastMovementTimestamp = 0;
			_pendingAnimationRequest = 9000;
			_currentAnimation = -1;
			_pendingUpperAnimationRequest = 9000;
			_currentUpperAnimation = -1;
		}
        public int UpdateEvent(float gameTime, float deltaTime)
        {
            // Consumes at most one batch of movement events per call, and only after the previous
            // segment's duration has elapsed. It aims to keep about one ping's worth of events
            // buffered, draining half of any excess at a time.
            if (_cachedMovementEvent.Count == 0)
            {
                return 0;
            }

            // A 0.01 s tolerance lets a call that lands just before the deadline still consume.
            if (TSingleton<MatchTimer>.Instance.LastGameTime < _nextRetrieveEventTimestamp - 0.01f)
            {
                return 0;
            }

            // With more than 50 queued events the whole backlog, including animation events, is
            // dropped and timing restarts, instead of playing stale motion.
            if (_cachedMovementEvent.Count > 50)
            {
                _cachedMovementEvent.Clear();
                _cachedAnimationEvent.Clear();
                _nextRetrieveEventTimestamp = 0;
                _lastMovementTimestamp = 0;
                return 0; 
            }

            MovementEvent current = null;
            float curDuration = 0f;
            // Target buffer depth in events is the ping, capped at 400, divided by the sync
            // interval. It is forced to 0 for the first event after a restart.
            int pingForMove = Singleton<GameData>.Instance.ServerPing;
            if (_lastMovementTimestamp == 0)
            {
                pingForMove = 0;
            }
            else
            {
                pingForMove = Mathf.Min(pingForMove, 400);
            }
            // Example: ping 250 and interval 100 give moveTime 2 by integer division. With 8
            // events queued, dequeueCount is round((8-2)*0.5) = 3, leaving 5.
            int moveTime = pingForMove / TSingleton<MatchTimer>.Instance.ServerSyncInterval;
            int dequeueCount = 1;
            if (_cachedMovementEvent.Count > moveTime)
            {
                dequeueCount = Mathf.Max(Mathf.RoundToInt((_cachedMovementEvent.Count - moveTime) * 0.5f), 1);
            }

            // Only the last dequeued event drives motion; any earlier ones in the batch are
            // skipped.
            for (int i = 0; i < dequeueCount; ++i)
            {
                current = _cachedMovementEvent.Dequeue();
            }
            
            if (_lastMovementTimestamp == 0)
            {
                // With no previous timestamp, each dequeued event is assumed to cover one sync
                // interval. For example, interval 100 with one event gives 0.1 s.
                curDuration = (TSingleton<MatchTimer>.Instance.ServerSyncInterval * dequeueCount) / 1000.0f;
            }
            else
            {
                // Otherwise the segment spans the server-time gap to the previous consumed event,
                // which also covers any events skipped in between.
                curDuration = (current.timestamp - _lastMovementTimestamp) / 1000.0f;
            }

            // While still above the target depth, the next retrieval comes after 80% of the
            // segment so the buffer shrinks. In the example above, 5 > 2, so the wait is
            // shortened.
            if (_cachedMovementEvent.Count > moveTime)
            {
                _nextRetrieveEventTimestamp = TSingleton<MatchTimer>.Instance.LastGameTime + curDuration * 0.8f;
            }
            else
            {
                _nextRetrieveEventTimestamp = TSingleton<MatchTimer>.Instance.LastGameTime + curDuration;
            }
            _lastMovementTimestamp = current.timestamp;

            // The segment starts from the current rendered transform and ends at the server state
            // after curDuration. Coordinates and angle arrive as ints converted by Int2Float, and
            // height is fixed at 0.
            updateMotionPlan(new TimeAbs(TSingleton<MatchTimer>.Instance.LastGameTime),
                              new Vector3(message.Protocal.Int2Float(current.data.pos_x), 0, message.Protocal.Int2Float(current.data.pox_z)),
                              GCore.MathUnity.AngleToVector2D(message.Protocal.Int2Float(current.data.angle)),
                              new Vector3(message.Protocal.Int2Float(current.data.vel_x), 0, message.Protocal.Int2Float(current.data.vel_z)), curDuration);

            // A motion-type default is chosen only when nothing is already pending. Action keeps
            // whatever animation is current, unless none has played yet.
            if (_pendingAnimationRequest < 0)
            {
                switch (current.data.motion_type)
                {
                    case message.MotionType.LinearMove:
                        _pendingAnimationRequest = 9000;
                        break;
                    case message.MotionType.LockMove:
                        _pendingAnimationRequest = 9001;
                        break;
                    case message.MotionType.GKHoldingBallMove:
                        _pendingAnimationRequest = 9002;
                        break;
                    case message.MotionType.Action:
                    {
                        if (_currentAnimation < 0)
                        {
                            _pendingAnimationRequest = 9000;
                        }
                    }
                    break;
                }
            }

            AnimationEvent curAction = null;
            // Takes the latest animation event stamped at or before this movement event and
            // discards earlier ones. It overrides any motion-type default chosen above.
            while (_cachedAnimationEvent.Count != 0)
            {
                AnimationEvent action = _cachedAnimationEvent.Peek();
                if (action.timestamp > current.timestamp)
                {
                    break;
                }
                curAction = _cachedAnimationEvent.Dequeue();
            }

            if (curAction != null)
            {
                _pendingAnimationRequest = curAction.data.anim_id;
            }

            // A positive upper_motion_type requests that upper-layer state; zero or negative asks
            // UpdateAnimation to blend the upper layer out.
            if (current.data.upper_motion_type > 0)
            {
                _pendingUpperAnimationRequest = current.data.upper_motion_type;
            }
            else
            {
                _pendingUpperAnimationRequest = -1;
            }

            return 0;
        }

        public int UpdateController(float gameTime, float deltaTime)
        {
            // Only the player whose ID matches MatchData's SelfPlayer id samples and sends input.
            if (ID != MatchData.Instance.SelfPlayer.id) //非本机不做处理
            {
                return 0;
            }

            _userControl.Update(gameTime, deltaTime);

            bool hasSync = false;
            // The direction is computed once per call and attached to every message sent below.
            Vector3 shiftedDirection = _userControl.GetShiftedDirectionWithCamera(MatchCameraManager.Instance.MatchCamera);
            for (int i = 0; i < KEY_LIST.Length; ++i)
            {
                if (_userControl.IsButtonJustPressed(KEY_LIST[i]))
                {
                    hasSync = true;
                    message.m_userinput_tos msg = new message.m_userinput_tos();
                    msg.direction = new p_vector2();
                    // The ground-plane direction is sent as 2D: world x goes to x, and world z
                    // goes to y.
                    msg.direction.x = shiftedDirection.x;
                    msg.direction.y = shiftedDirection.z;
					msg.key = KEY_LIST[i];
                    msg.key_state = KeyState.DOWN;
                    TSingleton<NetManager>.Instance.Send(4, msg);
                }
                else if (_userControl.IsButtonJustReleased(KEY_LIST[i]))
                {
                    hasSync = true;
                    message.m_userinput_tos msg = new message.m_userinput_tos();
                    msg.direction = new p_vector2();
                    msg.direction.x = shiftedDirection.x;
                    msg.direction.y = shiftedDirection.z;
					msg.key = KEY_LIST[i];
					msg.key_state = KeyState.UP;
                    TSingleton<NetManager>.Instance.Send(4, msg);
                }
            }
            // A key message already carries the direction. The periodic direction-only sample (key
            // 0) is sent only when no key changed this call and the sample time has expired.
            if (!hasSync && _userControl.IsSampleTimeExpired(gameTime))
            {
                message.m_userinput_tos msg = new message.m_userinput_tos();
                msg.direction = new p_vector2();
                msg.direction.x = shiftedDirection.x;
                msg.direction.y = shiftedDirection.z;
				msg.key = 0;
                TSingleton<NetManager>.Instance.Send(4, msg);
                _userControl.UpdateNextSampleTime(gameTime);
            }

            return 0;
        }

        public void SetMovementEvent(MovementEvent v)
        {
            // Nothing is applied here; UpdateEvent decides when the event is consumed.
            _cachedMovementEvent.Enqueue(v);
        }
        
        public void PlayAction(AnimationEvent v)
        {
            // Waits until UpdateEvent consumes a movement event with an equal or later timestamp.
            _cachedAnimationEvent.Enqueue(v);
        }
        
        public int UpdateAnimation(float gameTime, float deltaTime)
        {
            // Applies the pending requests, then samples the motion plan at gameTime to move the
            // transform. It then feeds the resulting velocity into the blend parameters for states
            // 9000, 9001 and 9002.
            if (_pendingAnimationRequest >= 0)
            {
                bool isCrossFade = false;
                // A different state, or a repeat of a non-looping state, is cross-faded, so a
                // non-looping animation replays on request. A repeat of a looping state keeps
                // running uninterrupted.
                if (_currentAnimation != _pendingAnimationRequest)
                {
                    isCrossFade = true;
                }
                else
                {
                    if (!AnimationLoopingInfo.IsLooping(_currentAnimation))
                    {
                        isCrossFade = true;
                    }
                }

                if (isCrossFade)
                {
                    _currentAnimation = _pendingAnimationRequest;
                    _animator.CrossFade(_pendingAnimationRequest.ToString(), 0.15f, BASE_LAYER);
                    // Only base-layer changes are broadcast as AnimationChange events.
                    HandleAnimationStart(_pendingAnimationRequest);
                }
                _pendingAnimationRequest = -1;
            }

            if (_pendingUpperAnimationRequest > 0)
            {
                bool isCrossFade = false;
                if (_currentUpperAnimation != _pendingUpperAnimationRequest)
                {
                    isCrossFade = true;
                }
                else
                {
                    if (!AnimationLoopingInfo.IsLooping(_currentUpperAnimation))
                    {
                        isCrossFade = true;
                    }
                }
                if (isCrossFade)
                {
                    _currentUpperAnimation = _pendingUpperAnimationRequest;
                    _animator.CrossFade(_pendingUpperAnimationRequest.ToString(), 0.15f, UPPER_LAYER);
                }
                // The upper layer is fully weighted whenever a positive request is applied.
                _animator.SetLayerWeight(UPPER_LAYER, 1.0f);
                _pendingUpperAnimationRequest = 0;
            }
            else if (_pendingUpperAnimationRequest < 0)
            {
                bool isCrossFade = false;

                if (_currentUpperAnimation != 9000)
                {
                    isCrossFade = true;
                }
                else
                {
                    if (!AnimationLoopingInfo.IsLooping(_currentUpperAnimation))
                    {
                        isCrossFade = true;
                    }
                }
                if (isCrossFade)
                {
                    _currentUpperAnimation = 9000;
                    _animator.CrossFade(9000.ToString(), 0.15f, UPPER_LAYER);
                }

                _animator.SetLayerWeight(UPPER_LAYER, 0.0f);
            }

            if (_motionPlan != null)
            { 
                // After this call, _phyxAttribute also supplies the velocity used by GetVelocity
                // and by the parameters below.
                _motionPlan.PredictMotion(out _phyxAttribute, new TimeAbs(gameTime));
                transform.position = _phyxAttribute.position;
                transform.forward = _phyxAttribute.facing;
            }

            // Blend parameters are speeds divided by a per-state scale. For 9000, a horizontal
            // speed of 3.5 gives Speed 0.5 (3.5/7).
            if (_currentAnimation == 9000)
            {
                if (_animator.isInitialized)
                {
                    _animator.SetFloat("Speed", _phyxAttribute.velocity.magnitude / 7.0f);
                }
            }
            else if (_currentAnimation == 9001)
            {
                if (_animator.isInitialized)
                {
                    // worldToLocalMatrix expresses the velocity in the player's own frame, so z is
                    // the component along facing and x is the component to the right.
                    Vector3 directionInLocalCoord = transform.worldToLocalMatrix.MultiplyVector(_phyxAttribute.velocity);
                    _animator.SetFloat("ForwardSpeed", directionInLocalCoord.z / 2.0f);
                    _animator.SetFloat("RightSpeed", directionInLocalCoord.x / 2.0f);
                }
            }
            else if (_currentAnimation == 9002)
            {
                if (_animator.isInitialized)
                {
                    _animator.SetFloat("Speed", _phyxAttribute.velocity.magnitude / 2.0f);
                }
            }

            return 0;
        }

        /// <summary>
        /// The base request starts at -1, so no base state plays until an event or Reset sets one.
        /// The upper request starts at -1, so the first UpdateAnimation fades the upper layer to
        /// 9000 with weight 0. The motion plan is created lazily.
        /// </summary>
        private void init()
        {
            _lastMovementTimestamp = 0;
            _nextRetrieveEventTimestamp = 0;
            _motionPlan = null;
            _phyxAttribute = new SpatialAttributes();
            _animator = GetComponent<Animator>();
            _userControl = new UserControl();
            _cachedMovementEvent = new Queue<MovementEvent>();
            _cachedAnimationEvent = new Queue<AnimationEvent>();
            _pendingAnimationRequest = -1;
            _pendingUpperAnimationRequest = -1;
        }

        /// <summary>
        /// On first use, creates the plan from the given state. Afterwards it reuses the plan's
        /// first motion, restarting it at startGameTime from the current transform and velocity and
        /// ending at the given state, so every segment interpolates from where the player was last
        /// rendered.
        /// </summary>
        private void updateMotionPlan(TimeAbs startGameTime, Vector3 pos, Vector3 facing, Vector3 velocity, float duration)
        {
            if (_motionPlan == null)
            {
                _motionPlan = TSingleton<MotionPlanner>.Instance.GetLocomotionPlan(startGameTime, this, RennoTro.MotionTypeConst.MotionType.LINEAR_LERP, pos, facing, velocity);
            }
            else
            {
                _motionPlan.SetStartGameTime(startGameTime);
                _motionPlan.GetMotion(0).SetStartSpatialAttribute(GetPosition(), GetFacing(), GetVelocity());
                _motionPlan.GetMotion(0).SetEndSpatialAttribute(pos, facing, velocity);
            }
            _motionPlan.GetMotion(0).SetDuration(duration);
        }

        #region IPlayer
        public Vector3 GetPosition()
        {
            return transform.position; 
        }
        public Vector3 GetFacing()
        {
            return transform.forward; 
        }
        public Vector3 GetVelocity()
        {
            return _phyxAttribute.velocity; 
        }

        public float GetMaxSpeedWhileTurning(float turningAngle) 
        { 
            return 0;
        }

        public float GetMaxAcceleration(float speed)
        { 
            return 0; 
        }

        public float GetMaxTurningAngularSpeed(float speed) 
        { 
            return 0; 
        }

        public float GetMaxDeacceleration(float speed) 
        { 
            return 0; 
        }
        #endregion

        #region IEntity
        /// <summary>
        /// Plays the numbered state immediately and bypasses the pending-request path, so
        /// _currentAnimation is not updated. Setting speed to 1 also undoes the freeze that
        /// MatchReplayer applies during a replay.
        /// </summary>
        public void PlayAnimation(int animid)
        {
            _animator.speed = 1;
            _animator.Play(animid.ToString());
        }

        #endregion

        /// 设置玩家信息
        public void SetInfo(ulong id, string name, bool isAI)
        {
            ID = id;
            Name = name;
            IsAI = isAI;
            // Notifies other components on this object. DontRequireReceiver prevents an error when
            // none of them handles UpdatePlayerInfo.
            SendMessage("UpdatePlayerInfo", SendMessageOptions.DontRequireReceiver);
        }

        private void HandleAnimationStart(int animId)
        {
            // AnimationChange listeners receive PlayerID in val0 and the new base-layer state id
            // in val1.
            MatchEventData eData = new MatchEventData();
            eData.val0 = PlayerID;
            eData.val1 = animId;
            MatchEventDispatcher.Instance.TrigerEvent(MatchEventKey.AnimationChange, eData);
        }
    }
}
