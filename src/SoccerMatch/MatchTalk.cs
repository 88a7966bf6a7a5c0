/*
 * Plays commentary lines one at a time through a single audio source, in arrival order. Each newly
 * added line drops every waiting line of lower priority.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SoccerMatch
{
    internal class TalkItem
    {
        public string name;
        public float priority;
        public float volume;

        public TalkItem(string _name, float _volume, float priority)
        {
            this.name = _name;
            this.volume = _volume;
            this.priority = priority;
        }
    }

    //解说队列
    public class MatchTalk : MonoBehaviour
    {
        private AudioSourceExt audiosrc;
        Queue<TalkItem> _talkQueue = new Queue<TalkItem>();

        void Start()
        {
            audiosrc = gameObject.AddComponent<AudioSourceExt>();
        }

        public void AddTalk(string name, float volume, float priority)
        {
            //移出比现在的优先级低的解说词,队列尾加上解说词
            TalkItem[] items = _talkQueue.ToArray();
            // Lines with equal or higher priority keep their order. For example, waiting
            // priorities 3, 1, 2 plus a new 2 leave 3, 2 and the new 2. The line already playing
            // was dequeued earlier and is never cut off.
            _talkQueue.Clear();
            foreach (var item in items)
            {
                if (item.priority >= priority)
                {
                    _talkQueue.Enqueue(item);
                }
            }
            _talkQueue.Enqueue(new TalkItem(name,volume,priority));
        }

        public void ClearTalk()
        {
            _talkQueue.Clear();
        }

        void Update()
        {
            // This is checked each frame, so the next line starts only after the source stops
            // playing.
            if (audiosrc.IsPlaying)
                return;
            if (this._talkQueue.Count > 0)
            {
                TalkItem item = this._talkQueue.Dequeue();
                AudioClip clip = LoadAudio(item.name);
                audiosrc.PlayOnce(clip, item.volume);
            }
        }

        private AudioClip LoadAudio(string name)
        {
            // As in MatchAudioSource, paths are looked up under audio/, and a missing clip is
            // logged and returned as null.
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
