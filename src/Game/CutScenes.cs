/*
 * Runs server-sent cutscenes one at a time. CutManager.AddCut wraps type-1 messages in a GoalCut
 * and queues it. Once Play enables the manager, Update starts the next cut whenever none is
 * running or the current one has set IsFinish. A GoalCut points the camera at the scorer, records
 * the goal, waits for the goal UI to finish, and two seconds later starts a replay whose end calls
 * PlayEnd.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Cameras;
using message;
using TsiU;

namespace Game
{
    public class BaseCut
    {
        /// <summary>
        /// Set by subclasses when they are done; CutManager.Update waits on it before dequeuing the
        /// next cut.
        /// </summary>
        public bool IsFinish = false;

        public virtual void Play ()
        {
            IsFinish = false;
        }

        public virtual void PlayEnd ()
        {
            Debuger.Log("过场结束");
        }
    }

    public class GoalCut : BaseCut
    {
        public m_cutscenes_toc cutdata;
        private IEnumerator coroutine;

        public GoalCut ()
        {
        }

        public override void Play ()
        {
            base.Play ();

            var player = MatchPlayerManager.Instance.GetPlayer (cutdata.playerid);
            // Camera direction 0 means the scoring team is the local player's team.
            if ((int)MatchData.Instance.SelfTeam.TeamID == cutdata.teamid)
                MatchCameraManager.Instance.GoGoal(0,player.transform);
            else
                MatchCameraManager.Instance.GoGoal(1,player.transform);

			MatchData.Instance.UpdateGoal(cutdata.playerid, cutdata.teamid);

            MatchEventDispatcher.Instance.AttachEvent(MatchEventKey.Goal_UI_Finish, OnUIGoalFinish);
            MatchEventData eventData = new MatchEventData();
            eventData.val0 = cutdata.playerid;
            eventData.val1 = cutdata.teamid;
            MatchEventDispatcher.Instance.TrigerEvent(MatchEventKey.Goal, eventData);

            // Created here but started only in OnUIGoalFinish, on GameCenter, since a GoalCut is
            // not a MonoBehaviour.
            coroutine = GoReplay();
        }

        private void OnUIGoalFinish (MatchEventData data)
        {
            // Detaching first means only the first UI finish event starts the replay.
            MatchEventDispatcher.Instance.DetachEvent (MatchEventKey.Goal_UI_Finish, OnUIGoalFinish);

            GameCenter.instance.StartCoroutine (coroutine);
        }

        private IEnumerator GoReplay ()
        {
            yield return new WaitForSeconds (2);

            MatchEventDispatcher.Instance.TrigerEvent(MatchEventKey.Replay, null);
            MatchReplayer.Instance.Replay (OnReplayEnd,5);
            MatchReplayer.Instance.Update ();

            if ((int)MatchData.Instance.SelfTeam.TeamID == cutdata.teamid)
                MatchCameraManager.Instance.GoReplay(0);
            else
                MatchCameraManager.Instance.GoReplay(1);
        }

        private void OnReplayEnd ()
        {
            PlayEnd ();
        }

        public override void PlayEnd ()
        {
            base.PlayEnd ();
            IsFinish = true;

            // Stops the pending replay wait if the cut is skipped early, and detaches the handler
            // so a later UI event cannot start it.
            GameCenter.instance.StopCoroutine (coroutine);
            MatchEventDispatcher.Instance.DetachEvent (MatchEventKey.Goal_UI_Finish, OnUIGoalFinish);
            MatchEventDispatcher.Instance.TrigerEvent (MatchEventKey.Replay_Finish, null);
            GameModule.Instance.SkipCut ();
        }
    }

    public class ReplayCut : BaseCut
    {
        public ReplayCut ()
        {
        }

        public override void Play ()
        {
            base.Play ();
        }
    }

    public class CutManager : Singleton<CutManager>
    {
        private BaseCut CurCut;
        private bool IsEnable = false;

        public Queue<BaseCut> Cuts = new Queue<BaseCut> ();

        public CutManager ()
        {
        }

        public void AddCut (m_cutscenes_toc cutdata)
        {
            // Other cutscene types are ignored.
            if (cutdata.type == 1) {
                GoalCut cut = new GoalCut ();
                cut.cutdata = cutdata;
                Cuts.Enqueue (cut);
            }
        }

        public void Play ()
        {
            CurCut = null;
            IsEnable = true;
        }

        public void Skip ()
        {
            if (CurCut == null)
                return;
            if (CurCut.IsFinish)
                return;
            // Ends the running cut at once; clearing CurCut lets Update start the next one.
            CurCut.PlayEnd ();
            CurCut = null;
        }

        public void Update ()
        {
            if (!IsEnable)
                return;
            if (Cuts.Count <= 0)
                return;
            if (CurCut != null && !CurCut.IsFinish)
                return;

            CurCut = Cuts.Dequeue ();
            CurCut.Play ();
        }

        public void Clear ()
        {
            // Does not call PlayEnd on a running cut; it only forgets it and disables Update until
            // Play is called again.
            Cuts.Clear ();
            CurCut = null;
            IsEnable = false;
        }
    }
}
