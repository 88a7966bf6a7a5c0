/*
 * Adds an AudioSource for one-shot clips, and IsPlaying stays true until a countdown of the clip's
 * length runs out.
 */
using UnityEngine;

public class AudioSourceExt:MonoBehaviour
{
	public AudioSource src;
	float playingtime;
	
	public bool IsPlaying
	{
		get{return playingtime > 0;}
	}
	
	void Start()
	{
		src = gameObject.AddComponent<AudioSource>();
	}
	
	void Update()
	{
		if (playingtime <= 0) {
			return;
		}
		playingtime -= Time.deltaTime;
	}
	
	public void PlayOnce(AudioClip c, float volume)
	{
		src.PlayOneShot(c, volume);
		playingtime = c.length;
	}
}
