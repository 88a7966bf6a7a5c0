/*
 * Runs one match from start to quit. `StartMatch` builds the ball, players, camera, scene and
 * replay recorder from the server's login response. It then enters either `KickOff` or `Playing`,
 * depending on the countdown. `SwitchStatus` is the single place where status changes trigger side
 * effects, such as stopping players or skipping cuts and replays. `QuitMatch` moves to `Stop`,
 * shuts down the match systems and the network, and can return to login.
 */
using System.Collections.Generic;
using RennoTro;
using TsiU;
using UnityEngine;

namespace Game
{
    public class MatchManager : Singleton<MatchManager>
    {
        /// <summary>
        /// Starts at the enum's default value; `SwitchStatus` ignores a request equal to this
        /// value.
        /// </summary>
        public MatchStatus currentStatus;

        public void StartMatch(message.m_login_toc _get)
        {
            MatchInit(_get);
        }

        public void Pause() { }


        private void MatchInit(message.m_login_toc _get)
        {
            // Runs before the ball and players are created.
            GameStarter.instance.InitMatch();

            // Server positions arrive as integers and are converted to floats with `Int2Float`.
            Vector3 ballPos = new Vector3(message.Protocal.Int2Float(_get.ball_pos.x), message.Protocal.Int2Float(_get.ball_pos.y), message.Protocal.Int2Float(_get.ball_pos.z));
            Ball.CreateBall();
            Ball.instance.Reset(ballPos, true);

            for (int i = 0; i < _get.user_list.Count; i++)
            {
                message.p_user_info info = _get.user_list[i];

                MatchUtil.GenerateNPCName(info);

                // Times only `CreatePlayer`, for the log line that follows.
                float start = Time.realtimeSinceStartup;

                MatchPlayer player = MatchPlayer.CreatePlayer(info.id, info.player_id,info.name, info.is_npc);

                Debuger.Log("初始化球员：" + info.player_id + "  " + (Time.realtimeSinceStartup - start));

                TSingleton<MatchPlayerManager>.Instance.AddPlayer(player);

                // The server's 2D position maps x to world x and y to world z, with the player on
                // the ground at height 0.
                player.transform.position = new Vector3(message.Protocal.Int2Float(info.player_pos.x), 0, message.Protocal.Int2Float(info.player_pos.y));
                // Turns each player to face the ball's start position.
                Vector3 forward = ballPos - player.transform.position;
                player.transform.forward = forward;
                // `SelfPlayer` is only set for the entry matching `user_id`; the camera setup
                // below dereferences it, so the list must contain that user.
                if (info.id == _get.user_id)
                {
                    TSingleton<MatchPlayerManager>.Instance.SelfPlayer = player;
                }
            }

            TSingleton<MatchTimer>.Instance.ServerSyncInterval = _get.sync_internal;

            MatchCameraManager.Instance.ball = Ball.instance.transform;

            MatchCameraManager.Instance.player = TSingleton<MatchPlayerManager>.Instance.SelfPlayer.transform;

            MatchCameraManager.Instance.Init();
            MatchScene.Instance.Init();

            OutMatchManager.Instance.Init();

            // Called after every player has been added, so the recorder receives all of their
            // transforms.
            InitReplayer();
            // With a countdown, the match waits in `KickOff` until `StartMatch` fires;
            // `OnStartMatch` detaches itself, so it runs only once.
            if (_get.count_down > 0)
            {
                SwitchStatus(MatchStatus.KickOff);
                MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.StartMatch, OnStartMatch);
            }
            else
            {
                SwitchStatus(MatchStatus.Playing);
            }
        }
        void OnStartMatch(MatchEventData data)
        {
            MatchEventDispatcher.Instance.DetachEvent(MatchEventKey.StartMatch, OnStartMatch);
            SwitchStatus(MatchStatus.Playing);
        }
		
		private void InitReplayer()
		{
			List<MatchPlayer> players = TSingleton<MatchPlayerManager>.Instance.Players;
			Transform[] transforms = new Transform[players.Count];
			for(int i = 0; i<players.Count;i++)
			{
				transforms[i] = players[i].transform;
			}
			MatchReplayer.Instance.StartRecord(transforms, Ball.instance);
			MatchReplayer.Instance.Resume();
		}

        public void QuitMatch(bool return2login = true)
        {
            SwitchStatus(MatchStatus.Stop);
            // Also detaches here in case `StartMatch` never fired; removing a handler that is not
            // attached leaves the delegate unchanged.
            MatchEventDispatcher.Instance.DetachEvent(MatchEventKey.StartMatch, OnStartMatch);
            CutManager.Instance.Skip();
            MatchReplayer.Instance.Skip();
            MatchCameraManager.Instance.Disable();
            OutMatchManager.Instance.End();

            GameStarter.instance.EndMatch();
            Singleton<GameModule>.Instance.StopPing();
            TSingleton<NetManager>.Instance.Disconnect();

            Debuger.LogWarning("***************  QuitMatch ******************   " + MatchData.CurrentMode);
            if (return2login)
            {
                SceneMgr.Instance.GoLogin();
            }
        }

        public void SwitchStatus(MatchStatus status)
        {
            // Repeating the current status has no side effects.
            if (currentStatus == status)
                return;

            //开始比赛->比赛
            //开球->比赛
            if (currentStatus == MatchStatus.KickOff && status == MatchStatus.Playing)
            {
                // `KickOff` already called `GoMatch`, so this transition only records the new
                // status and does not skip out-match, replay or cut.
                currentStatus = status;
                return;
            }


            currentStatus = status;
            if (status == MatchStatus.OutMatch)
            {
                //时间暂停，比赛中断。。禁用操作。进入禁用期
                MatchUtil.StopAllPlayer(false);
                // Stops all players before `OutMatchManager` starts the stoppage.
                OutMatchManager.Instance.Start();
            }
            else if (status == MatchStatus.Playing)
            {
                // Any other entry into `Playing` ends a running stoppage, replay and cut before
                // the camera returns to match view; `Stop` only sets the field.
                OutMatchManager.Instance.Skip();
                MatchReplayer.Instance.Skip();
                CutManager.Instance.Skip();
                MatchCameraManager.Instance.GoMatch();
            }
            else if (status == MatchStatus.KickOff)
            {
                MatchCameraManager.Instance.GoMatch();
            }
        }

    }
}
