/*
 * Drives the stretches of a match outside live play: the goal cutscene with its replay, and
 * kickoff. Init caches the subsystems and gathers each player's OutMatchPlayer, so it needs the
 * players to exist. Start hands the live Ball to OutMatchBall. PlayGoalCut switches the status to
 * OutMatch, which makes MatchUpdater call UpdateGoal each frame.
 */
using UnityEngine;
using RennoTro;
using System.Collections.Generic;
namespace Game
{
    public class OutMatchManager :Singleton<OutMatchManager>
    {
        private MatchReplayer _replayer;
        private CutManager _cut;
        private OutMatchBall _ball;
        private List<OutMatchPlayer> _playerlist = new List<OutMatchPlayer>();

        //开始
        public void Init()
        {
            _replayer = Singleton<MatchReplayer>.Instance;
            _cut = Singleton<CutManager>.Instance;
            _ball = Singleton<OutMatchBall>.Instance;
            _ball.Init();
            // Clearing first means a repeated Init rebuilds the list rather than appending
            // duplicates.
            _playerlist.Clear();
            var players = TsiU.TSingleton<MatchPlayerManager>.Instance.Players;
            foreach(var player in players)
            {
                _playerlist.Add(player.GetComponent<OutMatchPlayer>());
            }
        }
        public void Start()
        {
            _ball.Start(Ball.instance);
        }
        public void PlayGoalCut(message.m_cutscenes_toc get)
        {
            Singleton<MatchManager>.Instance.SwitchStatus(Game.MatchStatus.OutMatch);
            Singleton<CutManager>.Instance.AddCut(get);
            Singleton<CutManager>.Instance.Play();
        }

        public void UpdateGoal()
        {
            // While the replayer reports that it is still running, the cutscene, players and ball
            // stay frozen for that frame.
            if (_replayer.Update())//重放播放过进球回放
                return;
            _cut.Update();
            foreach(var player in _playerlist)
            {
                player.StepGoal();
            }
            _ball.Step();
        }
        public void UpdateKickoff()
        {
            // Kickoff steps only the players; the ball is not advanced here.
            foreach (var player in _playerlist)
            {
                player.StepKickOff();
            }
        }
        public void Skip()
        {
            MatchUtil.DisablePlayerRootMotion();
        }

        //直接跳过本次播放
        public void End()
        {
            _cut.Clear();//清理剧情
            MatchUtil.StopAllPlayer(false);//停止所有球员
        }
    }
}
