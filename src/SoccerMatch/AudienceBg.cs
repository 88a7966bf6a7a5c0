/*
 * Drives crowd noise on two AudioSources on one object: a looping crowd bed and a second source
 * for one-off reactions. ChangePos sets a target level _qingxu and whether the ball is in an
 * attacking zone. FixedUpdate steps the bed volume toward that target and, while in an attacking
 * zone, starts a crowd clip whenever the reaction source is idle. Shot sometimes plays a reaction
 * after a missed shot. Awake creates the reaction source, but the bed exists only after Play.
 */
using UnityEngine;

namespace SoccerMatch
{
    public class AudienceBg:MonoBehaviour
    {
        public float transitionSpeed = 1.0f;
        AudioSource bgSource;
        AudioSource adSource;
        AudioClip clip;
        /// <summary>
        /// -1 matches no position, so the first ChangePos call always takes effect.
        /// </summary>
        int _ballpos=-1;
        float _qingxu = 0.5f;
        bool _inOPPOSITE;
        AudioClip jinghuClip;
		

        /// <summary>
        /// Loads through ResMgr under the audio/ prefix, and logs and returns null on a miss.
        /// </summary>
        AudioClip LoadAudio(string name)
        {
            AudioClip clip = Singleton<ResMgr>.Instance.GetObj("audio/"+name, true) as AudioClip;
            if (clip == null) {
                Debug.LogError("not fond "+name);
                return null;
            }
            return clip;
        }

		void Awake()
		{
			if(adSource==null)
			{
				adSource=gameObject.AddComponent<AudioSource>();
				// 255 is near Unity's lowest priority, so reactions give up voices before the bed,
				// which has priority 0.
				adSource.priority=255;
			}
		}
		
        public void Play()
        {
            if(bgSource==null)
            {
                bgSource=gameObject.AddComponent<AudioSource>();
                bgSource.priority=0;
                bgSource.loop=true;
                clip = LoadAudio("ui/match");
                bgSource.clip=clip;
            }
            bgSource.Play();
            // Starts at 0.3, and FixedUpdate then walks the volume toward the position target.
            bgSource.volume=0.3f;
        }
        public void Stop()
        {
            if(bgSource == null) {
                return;
            }
            bgSource.Stop();
        }
		
		void FixedUpdate()
		{
			if (_inOPPOSITE) {
				playZhuwei();
			}
			if (bgSource == null) {
				return;
			}
			// Moves 0.01 per fixed step with a 0.01 dead band, so going from 0.3 to a target of
			// 0.45 takes about 15 steps.
			float diff = _qingxu - bgSource.volume;
			if(diff <= 0.01f && diff>=-0.01f) {
				return;
			}
			bgSource.volume += (diff > 0)? 0.01f: -0.01f;
		}
		
		public void ChangePos(int ballpos)
		{
			// Goal positions keep the previous position and target.
			if (ballpos == (long)actionResultPos.TYPE_OPPOSITE_GOAL || ballpos == (long)actionResultPos.TYPE_SELF_GOAL) {
				return;
			}
			if (_ballpos == ballpos) {  //没变化不处理
				return;
			}
			_ballpos = ballpos; 
			
			if (ballpos == (long)actionResultPos.TYPE_FRONT){ //前场
				_qingxu = Random.Range(0.6f,0.8f);				
				_inOPPOSITE = true;
			} else if ( ballpos == (long)actionResultPos.TYPE_MIDDLE) { //为中场
                _qingxu = Random.Range(0.4f,0.6f);
				_inOPPOSITE = false;
                
			} else if (ballpos == (long)actionResultPos.TYPE_BACK) { //后场
                _qingxu = Random.Range(0.2f,0.5f);
				_inOPPOSITE = false;
				
			} else if (ballpos == (long)actionResultPos.TYPE_OPPOSITE_PENALTY) { //为对方禁区
                _qingxu = Random.Range(0.8f,1.0f);
				_inOPPOSITE = true;
				
			} else if (ballpos ==(long)actionResultPos.TYPE_SELF_PENALTY ) { //自己禁区
                _qingxu = Random.Range(0.2f,0.5f);
				_inOPPOSITE = false;
				
			}
			// Halving the drawn value means an opposite-penalty draw of 0.9 becomes a target of
			// 0.45.
			_qingxu *= 0.5f;

        }
		
        public void Shot(int shotret)
        {
            // Shots count only away from back, midfield and own penalty area, and the starting -1
            // also passes.
            if (_ballpos == (long)actionResultPos.TYPE_BACK
                || _ballpos == (long)actionResultPos.TYPE_SELF_PENALTY
                || _ballpos == (long)actionResultPos.TYPE_MIDDLE
                ) {
                return;
            }
            // Range(0, 2) gives 0 or 1, so half of the eligible shots are skipped.
            int more = Random.Range(0, 2);
            if (more > 0) {
                return;
            }
            if (shotret != AudioCondition.Shoot_Result.GOAL)
            {
                if (jinghuClip == null)
                {
                    jinghuClip = LoadAudio("ui/match_jinghu");
                }				
					
                adSource.volume = Random.Range(0.7f, 1.0f);
                adSource.clip = jinghuClip;
                adSource.Play();
            }
				
				
		}
			
		void playZhuwei()
		{
			// This runs every fixed step in an attacking zone, so a new clip starts only after the
			// last one ends, at whatever volume Shot last set.
			if (adSource.isPlaying) {
				return;
			}
			int rate = Random.Range(0, 2);
			string file = (rate == 0) ? "ui/match_zhuwei" : "ui/match_zhuwei2";
			clip = LoadAudio(file);
			adSource.clip = clip;
			adSource.Play();
        }
    }
}
