/*
 * Records the ball and player transforms each frame into a rolling buffer of pooled FrameData,
 * then plays back the last few seconds as a slowed replay. AddInfo samples positions, rotations
 * and base-layer animator state while Recording. Replay chooses a start frame, freezes the
 * animators and switches to Playing. Update advances a replay clock by scaled deltaTime,
 * interpolates between the two recorded frames around it and steps the animators by hand. Skip
 * restores animator speed, returns to Recording and runs the end callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TsiU;

namespace Game
{
    public class PlayerData
    {
        public Vector3 pos;	//位置
        public Quaternion rot;	//朝向
        /// <summary>
        /// anim0 holds the base layer's full-path state hash, and anim0Time its normalized time,
        /// whose whole part counts completed loops.
        /// </summary>
        public int anim0;//基础动画
        public int anim1;//上半动画
        public float anim0Time;	//基础动画当前动作时间
        public float anim1Time; //上半动画当前动作时间
        public float upperWeight;//上下动画混合系数
        //水平velocity大小, 赋值给播放animator的Speed参数, 当AnimationController播放站立行走动画时, note播放效果
        public float speed;
        public float forwardspeed;
        public float rightspeed;
    }

    public class FrameData
    {
        /// <summary>
        /// ALLPLAYER slots are preallocated so recording only overwrites fields. A recycled frame
        /// keeps its old values wherever nothing overwrites them.
        /// </summary>
        public FrameData()
        {
            players = new PlayerData[MatchReplayer.ALLPLAYER];
            for (int i = 0; i < MatchReplayer.ALLPLAYER; ++i )
            {
                players[i] = new PlayerData();
            }
        }
        public Vector3 pos;
        public Quaternion rot;
        public float time;
        public PlayerData[] players;
        public bool goal;
    }

    class FrameDataPool
    {
        Queue<FrameData> recyleList = new Queue<FrameData>();
        public FrameDataPool()
        {
        }
        /// <summary>
        /// Hands back a recycled frame when one is available; otherwise it allocates a new one.
        /// </summary>
        public FrameData NewItem()
        {
            if (recyleList.Count > 0)
            {
                return recyleList.Dequeue();
            }
            return new FrameData();
        }
        public void RecycleItem(FrameData frame)
        {
            recyleList.Enqueue(frame);
        }
        /// <summary>
        /// Moves every frame of the list into the pool and empties the list, so the caller's list
        /// holds no shared references afterwards.
        /// </summary>
        public void Recycle(List<FrameData> frames)
        {
            for (int i = 0; i < frames.Count; i++ )
            {
                FrameData frame = frames[i];
                recyleList.Enqueue(frame);
            }
            frames.Clear();
        }
    }

    public class MatchReplayer : Singleton<MatchReplayer>
    {
        public const int ALLPLAYER = 12;
        private const float MAX_REPLAY_TIME = 6f;
        /// <summary>
        /// The replay clock advances at this fraction of real time. At 0.5 and 60 fps, each Update
        /// covers 1/120 s of recording.
        /// </summary>
        public float playSpeed = 0.5f;

        #region 动画参数
        public static string P_FORWARDSPEED = "ForwardSpeed";
        public static string P_RIGHTSPEED = "RightSpeed";
        public static string P_SPEED = "Speed";
        #endregion



        /// <summary>
        /// Holds at most MAXLIST frames in recording order; AddInfo removes the oldest first.
        /// </summary>
        List<FrameData> frameDataList = new List<FrameData>(MAXLIST);
        List<FrameData> goalList = new List<FrameData>();

        FrameDataPool pool = new FrameDataPool();
        /// <summary>
        /// Replay stops rewinding at a frame whose time is at or before keyTime. StartRecord resets
        /// it to 0.
        /// </summary>
        public float keyTime = 0;
        public float replayTime = 0;

        public ReplayStatus status = ReplayStatus.Recording;
        Action onReplayEnd;
        Transform[] recordPlayers;  //录制的球员
        Ball ball;

        /// <summary>
        /// Index i of players maps to slot i of every frame's players array, so the array must not
        /// exceed ALLPLAYER entries.
        /// </summary>
        public void StartRecord(Transform[] players, Ball ball)
        {
            pool.Recycle(frameDataList);
            pool.Recycle(goalList);
            status = ReplayStatus.Recording;
            this.recordPlayers = players;
            this.ball = ball;
            keyTime = 0;
        }

        void setPlayerInfo(Transform player, PlayerData playerdata)
        {
            // A null transform leaves the slot's previous contents unchanged.
            if (player == null)
                return;
            playerdata.pos = player.transform.position;
            playerdata.rot = player.transform.rotation;
            playerdata.anim0 = 0;
            playerdata.anim1 = 0;
            // An inactive player records only position and rotation, with anim0 set to 0.
            if (player.gameObject.activeInHierarchy)
            {
                Animator animator = player.GetComponent<Animator>();
                AnimatorStateInfo base0 = getCurrentState(animator, MatchPlayer.BASE_LAYER);
                AnimatorStateInfo upper1 = getCurrentState(animator, MatchPlayer.UPPER_LAYER);

                playerdata.anim0 = base0.fullPathHash;
                playerdata.anim0Time = base0.normalizedTime;
                playerdata.forwardspeed = animator.GetFloat(P_FORWARDSPEED);
                playerdata.rightspeed = animator.GetFloat(P_RIGHTSPEED);
                playerdata.speed = animator.GetFloat(P_SPEED);

            }
        }

        AnimatorStateInfo getCurrentState(Animator animator, int layer)
        {
            // During a transition the destination state is reported, so a frame records where the
            // animator is heading.
            if (animator.IsInTransition(layer))
                return animator.GetNextAnimatorStateInfo(layer);
            else
                return animator.GetCurrentAnimatorStateInfo(layer);
        }

        public void Pause()
        {
            status = ReplayStatus.Pause;
        }

        public void Resume()
        {
            status = ReplayStatus.Recording;
        }

        const int MAXLIST = 2000;
        const int NONE = 0;
        public void AddInfo(float gameTime, float deltaTime)
        {
            if (status != ReplayStatus.Recording)
                return;
            // At MAXLIST the oldest frame goes back to the pool first, keeping the latest 2000
            // samples.
            if (frameDataList.Count >= MAXLIST)
            {
                pool.RecycleItem(frameDataList[0]);
                frameDataList.RemoveAt(0);
            }
            FrameData frame = pool.NewItem();
            frame.pos = ball.transform.position;
            frame.rot = ball.transform.rotation;
            frame.goal = false;
            frame.time = gameTime;

            for (int i = 0; i < recordPlayers.Length; i++)
            {
                setPlayerInfo(recordPlayers[i], frame.players[i]);
            }
            frameDataList.Add(frame);
        }

        float matchTime;//存储时间
        int frame;//存储帧
        float startTime;//开始播放时间
        bool isFirstFrame;

        public void Replay(Action end, float replayTime = MAX_REPLAY_TIME)
        {
            // With fewer than 10 frames the callback runs at once and the status is left
            // unchanged.
            if (frameDataList.Count < 10)
            {
                end();
                return;
            }
            isFirstFrame = true;
            onReplayEnd = end;
            this.replayTime = replayTime;
            status = ReplayStatus.Playing;
            // Walks back from the second-last frame and stops when the span to the last frame
            // reaches replayTime, when a frame is at or before keyTime, or at index 1. For
            // example, with frames 0.02 s apart and replayTime 6, it stops about 300 frames back.
            frame = frameDataList.Count - 2;
            while (frame > 1)
            {
                //检查MAX_REPLAY_TIME
                if (frameDataList[frameDataList.Count - 1].time - frameDataList[frame].time >= replayTime)
                {
                    break;
                }
                //是否关键操作时间之前
                if (frameDataList[frame].time <= keyTime)
                {
                    break;
                }
                frame--;
            }
            startTime = matchTime = frameDataList[frame].time;
            foreach (var obj in recordPlayers)
            {
                if (obj == null)
                    continue;
                Animator animator = obj.GetComponent<Animator>();
                // Animators are frozen so that only updateAnimation advances them during playback.
                animator.speed = 0f;
            }
        }

        public void Skip()
        {
            foreach (var obj in recordPlayers)
            {
                if (obj == null)
                    continue;
                Animator animator = obj.GetComponent<Animator>();
                // Animator speed is restored even when no replay is running.
                animator.speed = 1f;
            }

            // The callback runs only when leaving Playing or Pause, and is cleared so it fires
            // once.
            if (status == ReplayStatus.Recording)
                return;
            status = ReplayStatus.Recording;
            onReplayEnd();
            onReplayEnd = null;
        }



        public bool Update()
        {
            // Returns true only for calls that actually drew a replay frame.
            if (status != ReplayStatus.Playing)
                return false;
            float deltaTime = UnityEngine.Time.deltaTime * playSpeed;
            matchTime += deltaTime;
            // Once the elapsed replay time reaches MAX_REPLAY_TIME no more frames are drawn, and
            // Skip runs once elapsed time also exceeds replayTime.
            if (frame > frameDataList.Count - 2 || matchTime - startTime >= MAX_REPLAY_TIME)
            {
                if (matchTime - startTime > replayTime)
                {
                    Skip();
                }
                return false;
            }
            FrameData frame0, frame1;//当前中间帧
            float t;//差值
            // frame stays at the start index, so every search scans forward from there.
            search2Frame(out frame0, out frame1, out t);
            // No later frame means the clock has run past the recording, so the replay ends.
            if (frame1 == null)
            {
                Skip();
                return false;
            }

            ball.transform.position = Vector3.Lerp(frame0.pos, frame1.pos, t);
            ball.transform.rotation = Quaternion.Slerp(frame0.rot, frame1.rot, t);
            ball.UpdateShadow();
            for (int i = 0; i < recordPlayers.Length; i++)
            {
                Transform playerObj = recordPlayers[i];//节点
                if (playerObj == null)
                    continue;
                PlayerData playerdata0 = frame0.players[i];
                PlayerData playerdata1 = frame1.players[i];
                if (playerdata0 == null)
                    continue;
                playerObj.transform.position = Vector3.Lerp(playerdata0.pos, playerdata1.pos, t);
                playerObj.transform.rotation = Quaternion.Slerp(playerdata0.rot, playerdata1.rot, t);
                Animator animator = playerObj.GetComponent<Animator>();
                //当前中间帧与上一帧状态
                blendAnimation(animator, MatchPlayer.BASE_LAYER, playerdata0.anim0, playerdata1.anim0, playerdata0.anim0Time, playerdata1.anim0Time, t, isFirstFrame);

                updateAnimation(animator, deltaTime);
                if (playerObj.gameObject.activeInHierarchy)
                {
                    animator.SetFloat(P_FORWARDSPEED, Mathf.Lerp(playerdata0.forwardspeed, playerdata1.forwardspeed, t));
                    animator.SetFloat(P_RIGHTSPEED, Mathf.Lerp(playerdata0.rightspeed, playerdata1.rightspeed, t));
                    animator.SetFloat(P_SPEED, Mathf.Lerp(playerdata0.speed, playerdata1.speed, t));
                }
            }
            if (isFirstFrame)
                isFirstFrame = false;
            return true;
        }

        void updateAnimation(Animator animator, float deltaTime)
        {
            // Speed is raised to 1 for the call so Animator.Update advances by exactly deltaTime.
            // It is then set back to 0 so the regular animator update leaves the state alone.
            animator.speed = 1;
            animator.Update(deltaTime);
            animator.speed = 0;
        }

        void blendAnimation(Animator animator, int layer, int anim0, int anim1, float anim0Time, float anim1Time, float t, bool isFirst)
        {
            int anim = 0;
            float animTime = 0;
            // Same state: interpolate the normalized times, adding 1 to the later time when it is
            // not larger, to cover a loop wrap. For example, 0.9 to 0.1 at t 0.5 gives lerp(0.9,
            // 1.1) = 1.0, whose fraction is 0.0.
            if (anim0 == anim1)
            {
                if (anim0Time < anim1Time)
                    animTime = Mathf.Lerp(anim0Time, anim1Time, t);
                else
                    animTime = Mathf.Lerp(anim0Time, anim1Time + 1.0f, t);

                anim = anim0;
            }
            else
            {
                // Different states: jump to the later state at its recorded time scaled by t.
                animTime = anim1Time * t;
                anim = anim1;
            }
            // Keeps only the fractional part, dropping completed loops.
            animTime -= (int)animTime;
            //2获取当前状态
            AnimatorStateInfo current = getCurrentState(animator, layer);
            float fadetime = 0;
            //3动画状态不一致
            if (anim != current.fullPathHash)
            {
                //设置0.15的过渡时间
                fadetime = 0.15f;
            }
            //4过渡时间不为0,(2,3不一致时)
            if (fadetime > 0)
            {
                //5在第一帧，不进行过渡设置
                if (isFirst)
                {
                    // The first replay frame snaps instantly instead of fading from whatever state
                    // the live game left.
                    animator.Play(anim, layer, animTime);
                }
                //6过渡到指定动画状态
                else
                    animator.CrossFade(anim, fadetime, layer, animTime);
            }
        }
        /// <summary>
        /// 获取timeAnim之间的两个frame
        /// </summary>
        /// <param name="t">插值</param>
        void search2Frame(out FrameData data0, out FrameData data1, out float t)
        {
            // Pairs the first frame after matchTime with its predecessor; both outputs are null
            // when no later frame exists. t is the fraction between them: times 1.00 and 1.02 with
            // matchTime 1.005 give t 0.25.
            for (int i = frame + 1; i < frameDataList.Count; i++)
            {
                if (frameDataList[i].time > matchTime)
                {
                    data1 = frameDataList[i];
                    data0 = frameDataList[i - 1];
                    t = (matchTime - data0.time) / (data1.time - data0.time);
                    return;
                }
            }
            data0 = null;
            data1 = null;
            t = 0;
        }
    }
}
