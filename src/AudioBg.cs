/*
 * Cross-fades looping music between two sources: PlayClip starts the clip on the idle source at
 * zero volume, and Update moves each playing source by a fixed step toward its target, stopping it
 * and clearing its clip once it reaches a zero target, unless it is the current source (muted by
 * Volume 0, it keeps playing).
 */
using UnityEngine;

public class AudioBg : MonoBehaviour
{
	AudioSource bgSource1;
	AudioSource bgSource2;
	AudioSource current;
	float currentVolume;
	float targetVolume1;
	float targetVolume2;
	/// <summary>
	/// This is the volume change per frame, so a fade from 0 to 1.0 takes about 63 frames.
	/// </summary>
	float step = 0.016f;
	
	public float Volume
	{
		get{ return currentVolume;}
		set{
			// Retargets the source that PlayClip started last, even when its target is zero.
			if(current == bgSource1){
				targetVolume1 = value;
			}else if(current == bgSource2){
				targetVolume2 = value;
			}
			currentVolume = value;
		}
	}
	
	void Awake()
	{
		bgSource1 = gameObject.AddComponent<AudioSource>();
		bgSource2 = gameObject.AddComponent<AudioSource>();
		bgSource1.priority = 0;
		bgSource1.loop = true;
		bgSource2.priority = 0;
		bgSource2.loop = true;		
	}
	
	public void PlayClip(AudioClip clip, float volume = 1.0f){
		if(current == null || current == bgSource2){
			current = bgSource1;
			targetVolume1 = volume;
			targetVolume2 = 0f;
		}else if(current == bgSource1){
			current = bgSource2;
			targetVolume1 = 0f;
			targetVolume2 = volume;
		}
		currentVolume = volume;
		current.volume = 0f;
		current.clip = clip;
		current.Play();
	}
	
	/// <summary>
	/// Fades both sources out, and Update stops each one when it reaches zero.
	/// </summary>
	public void StopClip(){
		if(current == null){return;}
		targetVolume1 = 0f;
		targetVolume2 = 0f;
		current = null;
	}
	
	public void Update()
	{
		float diff;
		if(bgSource1.isPlaying){
			diff = bgSource1.volume - targetVolume1;
			if(diff >= step){
				bgSource1.volume -= step;
			}else if(diff <= -step){
				bgSource1.volume += step;
			}else if(targetVolume1 <= 0 && current != bgSource1){
				bgSource1.Stop();
				bgSource1.clip = null;
			}
		}
		if(bgSource2.isPlaying){
			diff = bgSource2.volume - targetVolume2;
			if(diff >= step){
				bgSource2.volume -= step;
			}else if(diff <= -step){
				bgSource2.volume += step;
			}else if(targetVolume2 <= 0 && current != bgSource2){
				bgSource2.Stop();
				bgSource2.clip = null;
			}
		}
	}
}
