/*
 * Menu and match sound on the GameCenter object: one looping music source and one source for
 * one-shot effects. Clips load through ResMgr from audio/<name>. closeBack and closeMusic (the
 * effects switch) are the player's settings, kept in PlayerSetting across runs; SetAllAudioVol
 * scales everything, e.g. while voice chat plays.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance { get; private set; }

    private AudioSource back;
    private AudioSource effect;
    private string backName;
    private float backVolume = 1f;
    private float allVolume = 1f;
    private float fadeRate;

    public bool closeBack
    {
        get { return !Singleton<PlayerSetting>.Instance.AudioBg; }
    }

    public bool closeMusic
    {
        get { return !Singleton<PlayerSetting>.Instance.AudioSound; }
        set
        {
            Singleton<PlayerSetting>.Instance.AudioSound = !value;
            if (value)
            {
                effect.Stop();
            }
        }
    }

    void Awake()
    {
        Instance = this;
        back = gameObject.AddComponent<AudioSource>();
        back.loop = true;
        effect = gameObject.AddComponent<AudioSource>();
        effect.loop = false;
    }

    void Update()
    {
        if (fadeRate <= 0)
        {
            return;
        }
        back.volume -= fadeRate * Time.deltaTime;
        if (back.volume <= 0)
        {
            back.Stop();
            fadeRate = 0;
        }
    }

    /// <summary>
    /// Switches the music off or on; switching on resumes the last music asked for.
    /// </summary>
    public void CloseBack(bool close)
    {
        Singleton<PlayerSetting>.Instance.AudioBg = !close;
        if (close)
        {
            back.Stop();
        }
        else if (backName != null)
        {
            string name = backName;
            backName = null;
            PlaySoundBack(name, backVolume);
        }
    }

    /// <summary>
    /// Loops the named music; asking for the music already playing changes only its volume.
    /// While the music is switched off the name is remembered for CloseBack(false).
    /// </summary>
    public void PlaySoundBack(string name, float volume = 1f)
    {
        fadeRate = 0;
        backVolume = volume;
        if (closeBack)
        {
            backName = name;
            return;
        }
        if (name == backName && back.isPlaying)
        {
            back.volume = backVolume * allVolume;
            return;
        }
        backName = name;
        AudioClip clip = LoadClip(name);
        back.Stop();
        if (clip == null)
        {
            return;
        }
        back.clip = clip;
        back.volume = backVolume * allVolume;
        back.Play();
    }

    public void StopSoundBack()
    {
        fadeRate = 0;
        back.Stop();
        backName = null;
    }

    /// <summary>
    /// Plays an effect over whatever else plays, unless effects are switched off.
    /// </summary>
    public void PlaySoundOnce(string name, float volume = 1f)
    {
        if (closeMusic)
        {
            return;
        }
        AudioClip clip = LoadClip(name);
        if (clip != null)
        {
            effect.PlayOneShot(clip, volume * allVolume);
        }
    }

    /// <summary>
    /// Stops the effects at once and fades the music out over fadeTime seconds (0 stops it at
    /// once); music asked for afterwards starts normally.
    /// </summary>
    public void StopAllSound(float fadeTime)
    {
        effect.Stop();
        backName = null;
        if (fadeTime <= 0 || !back.isPlaying)
        {
            back.Stop();
            fadeRate = 0;
            return;
        }
        fadeRate = back.volume / fadeTime;
    }

    public void SetAllAudioVol(float vol)
    {
        allVolume = vol;
        if (fadeRate <= 0)
        {
            back.volume = backVolume * allVolume;
        }
    }

    /// <summary>
    /// Loads clips ahead of use so that playing them later does not wait on loading.
    /// </summary>
    public void PreloadAudio(params string[] names)
    {
        foreach (string name in names)
        {
            LoadClip(name);
        }
    }

    private AudioClip LoadClip(string name)
    {
        AudioClip clip = Singleton<ResMgr>.Instance.GetObj("audio/" + name, true) as AudioClip;
        if (clip == null)
        {
            Debuger.LogWarning("AudioManager: no clip audio/" + name);
        }
        return clip;
    }
}
