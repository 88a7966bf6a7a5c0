/*
 * Plays background music and one-shot event sounds on three AudioSources that it creates as
 * children of its own object, and exposes itself through a static Instance set in Awake. Clips
 * come from SoundData, picked either at random by SoundType or by file name. Forced events go to
 * their own source, so they do not share ASEvent.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
    public AudioSource ASBackGround;
    public AudioSource ASEvent;
    public AudioSource ASForceEvent;

    private float lastPlayTime;

    public static SoundManager Instance
    {
        get;
        private set;
    }
    void Awake()
    {
        Instance = this;
        GameObject source = new GameObject("SourceBackGround");
        source.transform.parent = transform;
        ASBackGround = source.AddComponent<AudioSource>();
        ASBackGround.loop = true;
        // Background plays at 0.7 of the event volume, the same ratio setAllVol keeps.
        ASBackGround.volume = 0.7f;

        source = new GameObject("SourceEvent");
        source.transform.parent = transform;
        ASEvent = source.AddComponent<AudioSource>();
        ASEvent.loop = false;

        source = new GameObject("SourceForceEvent");
        source.transform.parent = transform;
        ASForceEvent = source.AddComponent<AudioSource>();
        ASForceEvent.loop = false;
    }
    public void PlayBack(SoundType type)
    {
        playMusicSound(ASBackGround, SoundData.Instance.GetRandom(type), false);
    }
    public void SetBackPitch(float value)
    {
        // Pitch is kept within 0 to 2, so 3 becomes 2 and -1 becomes 0.
        value = Mathf.Clamp(value, 0, 2);
        ASBackGround.pitch = value;
    }
	public void PlayEvent(SoundType type, bool force = false, float volume = 1f)
	{
		playEventSound(force ? ASForceEvent : ASEvent, SoundData.Instance.GetRandom(type), force, volume);
	}
	public void PlayEvent(string soundFile, bool force = false, float volume = 1f)
	{
		playEventSound(force ? ASForceEvent : ASEvent, SoundData.Instance.GetABClip(soundFile), force, volume);
	}

    private void playMusicSound(AudioSource source, AudioClip clip, bool force = false)
    {
		if (source.isPlaying)
			source.Stop();
        if (clip != null)
        {
			source.clip = clip;
			source.Play();
            
        }
    }
    private void playEventSound(AudioSource source, AudioClip clip, bool force = false, float volume = 1)
    {
		if (source.isPlaying)
			source.Stop();
        if (clip != null)
        {
            // The current sound is stopped first. The new clip is then played only if more than
            // 0.05 s has passed since the last event play, force is set, or the clip differs from
            // the one assigned. lastPlayTime is shared by both event sources.
            if (Time.time - lastPlayTime > 0.05f || force || source.clip == null || (source.clip != null && source.clip != clip)) //0.05
            {
                     lastPlayTime = Time.time;
                     source.clip = clip;
                     source.volume = volume;
                     source.Play();
            }
        }
    }
    public void setAllVol(float vol)
    {
        Debuger.Log("setAllVol:" + vol);
        // With vol 0.5 the background gets 0.35 and both event sources get 0.5; the value is also
        // passed on to AudioManager.
        ASBackGround.volume = vol * 0.7f;
        ASEvent.volume = vol;
        ASForceEvent.volume = vol;
		
		AudioManager.Instance.SetAllAudioVol(vol);

    }

}
