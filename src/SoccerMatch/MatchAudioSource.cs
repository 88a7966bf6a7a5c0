/*
 * Owns the match's audio components on one GameObject: a music player, a commentary queue and five
 * one-shot channels named audience, ball, judgment, baller and broadcast. Every clip is fetched
 * from ResMgr under an audio/ prefix, so callers pass paths relative to that folder.
 */
using UnityEngine;

namespace SoccerMatch
{
    public class MatchAudioSource : MonoBehaviour
    {
        private AudioBg matchbg;
        private MatchTalk talk;

        private AudioSourceExt audience;
        private AudioSourceExt ball;
        private AudioSourceExt judgment;
        private AudioSourceExt baller;
        private AudioSourceExt broadcast;

        private string playingbg;

        private float lastvolume = 0;

        /// <summary>
        /// All components are added here, so every Play method needs Awake to have run first.
        /// </summary>
        void Awake()
        {
            matchbg = gameObject.AddComponent<AudioBg>();
            talk = gameObject.AddComponent<MatchTalk>();
            audience = gameObject.AddComponent<AudioSourceExt>();
            ball = gameObject.AddComponent<AudioSourceExt>();
            judgment = gameObject.AddComponent<AudioSourceExt>();
            baller = gameObject.AddComponent<AudioSourceExt>();
            broadcast = gameObject.AddComponent<AudioSourceExt>();
        }

        public void PlayBG(string audioname, float volume = 1)
        {
            // Asking for the music already named in playingbg does nothing, so a repeated call
            // does not restart the track.
            if (audioname == playingbg)
            {
                return;
            }
            AudioClip clip = LoadAudio(audioname);
            // playingbg is set even when the clip failed to load, and a null clip is passed on to
            // AudioBg.
            playingbg = audioname;
            matchbg.PlayClip(clip, volume);
        }

        public void StopBG()
        {
            playingbg = null;
            matchbg.StopClip();
        }

        public void PlayAudience(string audioname, float volume = 1)
        {
            playOnce(audience, audioname, volume);
        }

        public void PlayBall(string audioname, float volume = 1)
        {
            playOnce(ball, audioname, volume);
        }

        public void PlayJudgment(string audioname, float volume = 1)
        {
            playOnce(judgment, audioname, volume);
        }

        /// <summary>
        /// Commentary is queued in MatchTalk instead of played now. The priority decides which
        /// waiting lines survive.
        /// </summary>
        public void PlayTalk(string audioname, float volume, float priority)
        {
            talk.AddTalk(audioname, volume, priority);
        }

        public void ClearTalk()
        {
            talk.ClearTalk();
        }

        public void PlayBaller(string audioname, float volume = 1)
        {
            playOnce(baller, audioname, volume);
        }

        public void PlayBroadcast(string audioname, float volume = 1)
        {
            playOnce(broadcast, audioname, volume);
        }

        /// <summary>
        /// 背景音乐减弱
        /// </summary>
        public void Pause(float volume)
        {
            // Pause and Resume must alternate. A second Pause would store the already lowered
            // volume, and a Resume with no earlier Pause sets the volume to 0.
            lastvolume = matchbg.Volume;
            matchbg.Volume = volume;
        }
        /// <summary>
        /// 背景音乐恢复
        /// </summary>
        public void Resume()
        {
            matchbg.Volume = lastvolume;
        }

        private void playOnce(AudioSourceExt src, string audioname, float volume = 1)
        {
            AudioClip clip = LoadAudio(audioname);
            src.PlayOnce(clip, volume);
        }


        private AudioClip LoadAudio(string name)
        {
            // A missing clip is logged and returned as null rather than throwing, and callers pass
            // it on as it is.
            AudioClip clip = Singleton<ResMgr>.Instance.GetObj("audio/" + name, true) as AudioClip;
            if (clip == null)
            {
                Debug.LogError("not fond " + name);
                return null;
            }
            return clip;
        }
    }
}
