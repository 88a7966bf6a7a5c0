/*
 * Plays back server ball movement: SetMovementEvent queues events, StepEvent takes them at a pace
 * set by queue length and ping and builds an interpolation segment from the ball's current state
 * to the event's state, and Step walks that segment by game time, rolls the ball and switches
 * smoke and fire by speed. Reset empties the queue and the timing state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TsiU;

namespace Game
{
	/// <summary>
	/// The Ball script
	/// </summary>
	public class Ball : MonoBehaviour
	{
		public const float defaultRadius = 0.15f;
		public static Ball instance{get;private set;}
		
		public Vector3 Veclocity
		{
			get{
				return _velocity;
			}
		}
		/// <summary>
		/// Server time in ms of the last consumed event; 0 means the next event counts as the first
		/// one.
		/// </summary>
		private int _lastMovementTimestamp = 0;
		private float _nextRetrieveEventTimestamp = 0f;
		private float _duration = 0f;
		private float _baseGameTime = 0f;
		private Vector3 _basePos;
		private Vector3 _targetPos;
		private Vector3 _baseVelocity;
		private Vector3 _targetVelocity;
		private Vector3 _velocity = Vector3.zero;
		private Queue<BallMovementEvent> _cachedMovementEvent;
		
		private Transform _shadowTF;
		
		ParticleSystem BallSmoke;
		GameObject BallFire;
		private IEnumerator _fireCoroutine;
		string SMOKENAME = "Fx/ftboll_fire2";
		string SMOKENAME0 = "Fx/ftboll_fire2_1";
		string FIRENAME = "Fx/ftboll_fire";
		private float SmokeBallMinSpeed = 6;
		private float FireBallMinSpeed = 3;

		
		public static Ball CreateBall()
		{
			GameObject go = Object.Instantiate(ResMgr.Instance.GetObj("Match/Ball", true)) as GameObject;
			if(go == null)
				return null;
			// Needs GameStarter.InitMatch to have created the match container first.
			var matchUpdaterGO = GameStarter.instance.GetMatchContainer();
			go.transform.parent = matchUpdaterGO.transform;
			instance = go.AddComponent<Ball>();
			return instance;
		}
        
		public Ball()
		{
			_cachedMovementEvent = new Queue<BallMovementEvent>();
			_nextRetrieveEventTimestamp = 0f;
			_lastMovementTimestamp = 0;
			
		}

		void Awake(){
			_shadowTF = transform.Find("shadow");
			GameObject go=Object.Instantiate(ResMgr.Instance.GetObj(SMOKENAME,true)) as GameObject;
			BallSmoke=go.GetComponentInChildren<ParticleSystem>();
			
			MatchUtil.AttachEffect(transform,go,Vector3.zero);
			go.gameObject.SetActive(true);
			
			BallFire=Object.Instantiate(ResMgr.Instance.GetObj(FIRENAME,true)) as GameObject;
			MatchUtil.AttachEffect(transform,BallFire,Vector3.zero);	
		}

		/// <summary>
		/// 重置足球到指定位置
		/// </summary>
		/// <param name="pos">新位置</param>
		/// <param name="resetSpeed">是否重置速度为 0</param>
		public void Reset(Vector3 pos, bool resetSpeed)
		{
			ClearShoot();
			
			this._cachedMovementEvent.Clear();
			// The height is zeroed and then raised to defaultRadius, so a reset ball rests on the
			// ground.
			pos.y = 0;
			pos.y = Mathf.Max(defaultRadius, pos.y);
			// Step snaps to _targetPos once the old segment has elapsed, so setting it here keeps
			// the ball at this point.
			this._targetPos = pos;
			transform.position = pos;
			if (resetSpeed)
			{
				_baseVelocity = _targetVelocity = _velocity = Vector3.zero;
			}
			
			this._nextRetrieveEventTimestamp = 0f;
			this._lastMovementTimestamp = 0;
		}

		public void SetMovementEvent(BallMovementEvent v)
		{
			this._cachedMovementEvent.Enqueue(v);
		}

		public void StepEvent(float gameTime, float deltaTime)
		{
			if (_cachedMovementEvent.Count == 0)
				return;
			if (MatchTimer.Instance.LastGameTime < this._nextRetrieveEventTimestamp - 0.01f)
				return;

			// A backlog of more than 50 events is dropped and timing restarts, so the next event
			// counts as the first one.
			if (_cachedMovementEvent.Count > 50)
			{
				_cachedMovementEvent.Clear();
				this._nextRetrieveEventTimestamp = 0;
				this._lastMovementTimestamp = 0;
				return;
			}

			BallMovementEvent movementEvent = null;

			int ping = Singleton<GameData>.Instance.ServerPing;
			if (_lastMovementTimestamp == 0) {
				ping = 0;	//第一帧不加ping
			} else  {
				ping = Mathf.Min(ping, 400);
			}

			// Events that fit in one ping: with a 250 ms ping and a 100 ms interval this gives 2.
			int sendInterval = ping / MatchTimer.Instance.ServerSyncInterval;
			int deltaCount = 1;

			// Half the excess is skipped to catch up: 8 queued with sendInterval 2 gives
			// deltaCount 3, and only the last dequeued event is used.
			if(_cachedMovementEvent.Count > sendInterval) {
				deltaCount = Mathf.Max(Mathf.RoundToInt((_cachedMovementEvent.Count - sendInterval) * 0.5f), 1);
			}

			for (int i = 0; i < deltaCount; i++)
			{
				movementEvent = _cachedMovementEvent.Dequeue();
			}

			// The first segment lasts one sync interval per consumed event; later segments span
			// the gap between server timestamps.
			if (_lastMovementTimestamp == 0)
				this._duration = MatchTimer.Instance.ServerSyncInterval * (deltaCount) / 1000f;
			else
				this._duration = (movementEvent.timestamp - _lastMovementTimestamp) / 1000f;

			// If a backlog remains, the next event is taken after 80 percent of the segment, so
			// the queue shrinks.
			if (_cachedMovementEvent.Count > sendInterval) {
				this._nextRetrieveEventTimestamp = MatchTimer.Instance.LastGameTime + _duration * 0.8f;
			} else {
				this._nextRetrieveEventTimestamp = MatchTimer.Instance.LastGameTime + _duration;
			}
			this._lastMovementTimestamp = movementEvent.timestamp;

			// Each segment starts from the ball's current pose, so the ball does not jump when an
			// event is skipped.
			this._basePos = transform.position;
			this._baseVelocity = _velocity;
			this._baseGameTime = MatchTimer.Instance.LastGameTime;
			this._targetPos.Set(message.Protocal.Int2Float(movementEvent.data.pos.x), message.Protocal.Int2Float(movementEvent.data.pos.y), message.Protocal.Int2Float(movementEvent.data.pos.z));
			this._targetVelocity.Set(message.Protocal.Int2Float(movementEvent.data.vel.x), message.Protocal.Int2Float(movementEvent.data.vel.y), message.Protocal.Int2Float(movementEvent.data.vel.z));
		}

		public void Step(float gameTime, float deltaTime)
		{
			Vector3 pos = transform.position;
			float elapseTime = gameTime - _baseGameTime;
			// corrupt event detect
			if (elapseTime > _duration)
			{
				pos = _targetPos;
				pos.y = Mathf.Max(defaultRadius, pos.y);
			}
			else
			{
				float elapseRate = 1.0f;
				// A near-zero duration gives rate 1; 0.05 s into a 0.1 s segment gives 0.5.
				if (!GCore.MathUnity.IsZero(_duration, 1e-05f))
					elapseRate = Mathf.Clamp01((gameTime - _baseGameTime) / _duration);
				pos = Vector3.Lerp(_basePos, _targetPos, elapseRate);
				pos.y = Mathf.Max(defaultRadius, pos.y);
				_velocity = Vector3.Lerp(_baseVelocity, _targetVelocity, elapseRate);
			}
			transform.position = pos;

			rotationUpdate(deltaTime, _velocity);
			//判定烟雾
			if(_velocity.magnitude>SmokeBallMinSpeed){
				if(!BallFire.activeSelf){
					BallSmoke.maxParticles=1000;
				}
			}else if(_velocity.magnitude<FireBallMinSpeed){
				if(BallFire.activeSelf){
					StopShoot();
				}
			}else{
				BallSmoke.maxParticles=0;
			}
		}
		
		public void rotationUpdate(float deltaTime, Vector3 velocity)
		{
			float speed = velocity.magnitude;
			if (!GCore.MathUnity.IsZero(speed, 1e-05f))
			{
				Vector3 axis = new Vector3(velocity.z, 0f, -velocity.x);
				axis.Normalize();
				// Degrees turned this frame are speed / (2 * 3.14 * radius) * 180 * deltaTime,
				// about 1146 per second at speed 6.
				transform.Rotate(axis, speed/(3.14f * 2 * Ball.defaultRadius) * 180 * deltaTime, Space.World);
			}
			UpdateShadow();
		}

		public void UpdateShadow()
		{
			_shadowTF.position = new Vector3(transform.position.x, 0.05f, transform.position.z);
            _shadowTF.eulerAngles = Vector3.right * 90;
		}
		
		public void StartShoot(){
			ClearShoot();
			BallFire.SetActive(true);
		}
		private void ClearShoot(){
			if(_fireCoroutine != null){
				StopCoroutine(_fireCoroutine);
				_fireCoroutine = null;
			}
			BallFire.SetActive(false);
		}
		private void StopShoot()
		{
			// A pending shutdown is left running, so repeated calls from Step do not restart the
			// one-second delay.
			if(_fireCoroutine != null)
				return;
			
			_fireCoroutine = _stopShoot();
			StartCoroutine(_fireCoroutine);
		}
		private IEnumerator _stopShoot(){
		
			yield return new WaitForSeconds (1f);
			BallFire.SetActive(false);
			
			_fireCoroutine = null;
		}

		public void PlaySmokeStartEffect()
		{
			var go = Singleton<ResMgr>.Instance.GetObjInstance(SMOKENAME0, 2);
			go.transform.position = transform.position;
		}
	}
}
