/*
 * Routes match events by key and plays a sound for some of them. The constructor adds a no-op
 * handler for every `MatchEventKey` value, so each key exists before anyone subscribes.
 * `AttachEvent` and `DetachEvent` add or remove handlers on that key's delegate. `TrigerEvent`
 * runs every handler for the key and then plays the audio chosen by `PlayMatchAudio`. A key
 * missing from the dictionary is only logged as an error, in all three calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Game
{
	
	/// <summary>
	/// Payload passed to handlers; every field is optional, and `TrigerEvent` passes null when no
	/// payload is given, so handlers must accept null.
	/// </summary>
	public class MatchEventData
	{
		public Vector3 pos0;
		public int val0;
		public int val1;
		public string msg0;
	}
	public class MatchEventDispatcher : Singleton<MatchEventDispatcher>
	{
		static CommonEvent bp;
		public Dictionary<MatchEventKey, CommonEvent> m_dicEvents = new Dictionary<MatchEventKey, CommonEvent>();
		public MatchEventDispatcher()
		{			
			foreach(MatchEventKey e in Enum.GetValues(typeof(MatchEventKey)))
			{
				AddDelegate(e);
			}
		}
		
		void AddDelegate(MatchEventKey key)
		{
			// The empty lambda keeps each entry non-null, so a trigger with no subscribers is
			// safe, and removing the last real handler still leaves a callable delegate.
			m_dicEvents.Add(key,(data)=>{});
		}
		
		public void TrigerEvent(MatchEventKey key,MatchEventData param = null)
		{
			if(m_dicEvents.ContainsKey(key))
			{
				// Handlers run before the sound; if one throws, the exception leaves `TrigerEvent`
				// and no audio plays.
				m_dicEvents[key](param);
				PlayMatchAudio(key);
			}
			else
			{
				Debug.LogError("没有这个定义的事件:"+key);
			}
		}
		
        public delegate void CommonEvent(MatchEventData data);
		
		public void AttachEvent(MatchEventKey strEventKey, CommonEvent attachEvent)
		{
			if(m_dicEvents.ContainsKey(strEventKey))
			{
				m_dicEvents[strEventKey]+=attachEvent;
			}
			else
			{
				Debug.LogError("没有这个定义的事件:"+strEventKey);
			}
		}
		
		public void DetachEvent(MatchEventKey strEventKey, CommonEvent attachEvent)
		{
			if(m_dicEvents.ContainsKey(strEventKey))
			{
				m_dicEvents[strEventKey]-=attachEvent;
			}
			else
			{
				Debug.LogError("没有这个定义的事件:"+strEventKey);
			}
		}
		
		private void PlayMatchAudio(MatchEventKey key)
		{
			// Keys whose case only breaks, and any key not listed, play nothing.
			switch(key)
			{
				case MatchEventKey.ActTip://挑动提示
					break;
				
				case MatchEventKey.Disturb://开始集火
					break;
				
				case MatchEventKey.NewPlayer://被上帝之手传送到一个新球员身边
					break;
				
				case MatchEventKey.StartMatch://比赛开始
					AudioManager.Instance.PlaySoundBack("Ambience_sea",1);
					break;
				case MatchEventKey.MiddleMatch://下半场开始
					AudioManager.Instance.PlaySoundOnce("TempMatchSound/Whistling_End",0.5f);
					break;
				case MatchEventKey.EndMatch://比赛结束
					AudioManager.Instance.PlaySoundOnce("TempMatchSound/Whistling_End",0.5f);
					break;
				case MatchEventKey.Goal://进球了
					AudioManager.Instance.PlaySoundOnce("ui_goal",0.5f);
					break;
				case MatchEventKey.Cut_Finish://进球回放完成
					AudioManager.Instance.PlaySoundOnce("TempMatchSound/Whistling_HalfTime",0.5f);
					break;
				
				case MatchEventKey.Pass://传球的时候
					AudioManager.Instance.PlaySoundOnce("Football/Pass/Pass_0"+UnityEngine.Random.Range(1,3),0.5f);
					break;
				
				case MatchEventKey.Shoot://射门的时候
					AudioManager.Instance.PlaySoundOnce("Football/Shoot/Shoot_0"+UnityEngine.Random.Range(1,4),0.5f);
					break;
				
				case MatchEventKey.SlidingTackle://铲球
					AudioManager.Instance.PlaySoundOnce("Football/Tackle_Slide/Tackle_Slide_0"+UnityEngine.Random.Range(1,6),0.5f);
					break;
				
				case MatchEventKey.OwnerChange://球权改变
					break;
			}
		}
		
	}
}
