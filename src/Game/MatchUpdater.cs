/*
 * Drives the match loop every frame by status. While Playing it advances MatchTimer, then runs
 * three full passes over all players: events, then controllers, then animation. After that it
 * steps the ball's events and motion, updates the scene visuals and records a replay frame.
 * OutMatch runs the goal sequence and KickOff the kickoff steps. The camera is updated in
 * LateUpdate, after every Update has moved players and ball. Setting IsRun false stops Update but
 * not the camera.
 */
using UnityEngine;
using RennoTro;
namespace Game
{
    public class MatchUpdater : MonoBehaviour
    {
        MatchPlayerManager.MatchPlayerUpdater _eventUpdater;
        MatchPlayerManager.MatchPlayerUpdater _controllerUpdater;
        MatchPlayerManager.MatchPlayerUpdater _animationUpdater;
        MatchManager _matchManager;
        MatchCameraManager _matchCameraManager;
        MatchScene _matchScene;
        MatchReplayer _replayer;
        OutMatchManager _outmatchManager;
        MatchTimer _matchtimer;
        MatchTouchInput _touchInput;
        public bool IsRun = true;
        void Awake()
        {
            // The three per-player delegates are built once here and reused on every frame by
            // IteratorDo.
            _animationUpdater = (MatchPlayer p, float gameTime, float deltaTime) =>
            {
                return p.UpdateAnimation(gameTime, deltaTime);
            };
            _controllerUpdater = (MatchPlayer p, float gameTime, float deltaTime) =>
            {
                return p.UpdateController(gameTime, deltaTime);
            };
            _eventUpdater = (MatchPlayer p, float gameTime, float deltaTime) =>
            {
                return p.UpdateEvent(gameTime, deltaTime);
            };
            _matchScene = MatchScene.Instance;
            _matchManager = MatchManager.Instance;
            _replayer = MatchReplayer.Instance;
            _outmatchManager = OutMatchManager.Instance;
            _matchCameraManager = MatchCameraManager.Instance;
            _matchtimer = MatchTimer.Instance;
            // Input handling is attached to this same object, so its own Update runs alongside
            // this one.
            _touchInput = gameObject.AddComponent<MatchTouchInput>();
        }

        void Start()
        {
            MatchTimer.Instance.Init();
        }

        void Update()
        {
            if (!IsRun)
                return;
            if (_matchManager.currentStatus == MatchStatus.Playing)
            {
                // The timer must advance first, because every step below reads its new GameTime
                // and DeltaTime.
                _matchtimer.UpdateTime();
                float deltaTime = _matchtimer.DeltaTime;
                float gameTime = _matchtimer.GameTime;
                MatchPlayerManager playerMgr = MatchPlayerManager.Instance;
                // Each pass covers every player before the next starts, so all controllers see
                // events that were already processed for all players.
                playerMgr.IteratorDo(_eventUpdater, gameTime, deltaTime);
                playerMgr.IteratorDo(_controllerUpdater, gameTime, deltaTime);
                playerMgr.IteratorDo(_animationUpdater, gameTime, deltaTime);
                // The ball's events are handled before its movement step in the same frame.
                Ball.instance.StepEvent(gameTime, deltaTime);
                Ball.instance.Step(gameTime, deltaTime);
                _matchScene.Update(gameTime, deltaTime);
                // Recording comes last, so each replay entry holds the state after all of this
                // frame's updates.
                _replayer.AddInfo(gameTime, deltaTime);
            }
            else if(_matchManager.currentStatus == MatchStatus.OutMatch)
            {
                _outmatchManager.UpdateGoal();
            }
            else if (_matchManager.currentStatus == MatchStatus.KickOff)
            {
                _outmatchManager.UpdateKickoff();
            }
        }

        void LateUpdate()
        {
            _matchCameraManager.Update();
        }
    }
}
