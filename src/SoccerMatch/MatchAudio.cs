/*
 * Drives match audio from game code through one MatchAudioSource added to the AudioManager object.
 * Start must run first: it creates that source and begins the match music, and Pause, Resume and
 * PlayMatchSound use the source without checking it. A sound event id is turned into a clip id by
 * conditions, into a clip file by Data_Audio, and into a playback channel by Data_SoundEvents.
 */
using UnityEngine;

namespace SoccerMatch
{
    public class MatchAudio : Singleton<MatchAudio>
    {
        private MatchAudioSource _matchaudio;

        public CommentaryConditions conditions = new CommentaryConditions();

        public void Start()
        {
            if(_matchaudio == null)
            {
                var holder = AudioManager.Instance.gameObject;
                _matchaudio = holder.AddComponent<MatchAudioSource>();
                System.Func<string, string> xml = n => (Singleton<ResMgr>.Instance.GetObj("config/match/" + n, true) as TextAsset).text;
                Data_Audio.LoadSound(xml("audio_sound"));
                Data_Audio.LoadCommentary(xml("audio_commentary"));
                for (int i = 1; i <= 4; i++) Data_Commentary.Load(xml("commentary" + i), i);
                Data_Events.Load(xml("events"));
                Data_Sound.Load(xml("sound"));
                Data_SoundEvents.Load(xml("soundevents"));
            }
            // PlayBG ignores a request for the music name already playing, so a second Start does
            // not restart the music.
            _matchaudio.PlayBG("ui/match", 0.3f);
        }

        public void Pause()
        {
            _matchaudio.Pause(0.1f);
        }

        public void Resume()
        {
            _matchaudio.Resume();
        }

        public void Stop()
        {
            if(_matchaudio == null)
            {
                return;
            }
            _matchaudio.StopBG();
        }

        /// <summary>
        /// 运球声
        /// </summary>
        public void Dribble()
        {
            // Sounds from these calls play only while the game is in the Match state.
            if (Singleton<GameData>.Instance.CurrentState != GameState.Match)
                return;
            PlayMatchSound(SoundEvent.DRIBBLE);
        }

        public void NoBall(NoBallSubType type)
        {
            if (Singleton<GameData>.Instance.CurrentState != GameState.Match)
                return;
            // Dash and fight share the charge sound. Other subtypes play nothing.
            if (type == NoBallSubType.DASH)
            {
                PlayMatchSound(SoundEvent.FAIRCHARGE);
            }
            else if (type == NoBallSubType.FIGHT)
            {
                PlayMatchSound(SoundEvent.FAIRCHARGE);
            }
            else if (type == NoBallSubType.SLIDINGTACKLE)
            {
                PlayMatchSound(SoundEvent.TACKLE_SLIDE);
            }
        }
        /// <summary>
        /// 播放音音
        /// </summary>
        /// <param name="eventId">事件id</param>
        public void PlayMatchSound(uint eventId)
        {
            // A null clip id ends the call silently, while a clip id missing from the audio table
            // is logged. For example, a file of abc is loaded as audio/SFX/MatchSound/abc.
            string id = conditions.getSound(eventId);
            if (id == null)
            {
                return;
            }
            AudioItem item = Data_Audio.getSound(id);
            if (item == null)
            {
                Debuger.Log("缺少文件：" + eventId + "-" + id);
                return;
            }
            SoundEventItem evt = Data_SoundEvents.getEvent(eventId);
            // The event's type picks the channel: 1 PlayAudience, 2 PlayBall, 3 PlayJudgment, 4
            // PlayBaller, 5 PlayBroadcast. Any other type plays nothing. The event must exist in
            // Data_SoundEvents, because its type is read directly.
            if (evt.type == 1)
            {
                _matchaudio.PlayAudience("SFX/MatchSound/"+item.File, 0.5f);
            }
            else if (evt.type == 2)
            {
                _matchaudio.PlayBall("SFX/MatchSound/" + item.File, 0.5f);
            }
            else if (evt.type == 3)
            {
                _matchaudio.PlayJudgment("SFX/MatchSound/" + item.File, 0.5f);
            }
            else if (evt.type == 4)
            {
                _matchaudio.PlayBaller("SFX/MatchSound/" + item.File, 0.5f);
            }
            else if (evt.type == 5)
            {
                _matchaudio.PlayBroadcast("SFX/MatchSound/" + item.File, 0.5f);
            }
        }
    }
}
