/*
 * Holds sound resource names grouped by SoundType and a cache of AudioClip objects keyed by name,
 * reached through a lazily created singleton. GetRandom picks an index into a type's name list,
 * and GetClip(type, resID) turns that index into a name. GetClip(string) then returns the cached
 * clip for that name, adding one on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SoundData
{
    public Dictionary<SoundType,List<string>>resDic;
    public Dictionary<string, AudioClip> audioClipDic;

    SoundData()
    {
        resDic = new Dictionary<SoundType, List<string>>();
        audioClipDic = new Dictionary<string,AudioClip>();
    }

    private static SoundData _instance = null;
    public static SoundData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SoundData();
            }
            return _instance;
        }
    }

    public void Init()
    {
    }
    /// <summary>
    /// Splits a '|' separated string into a list, e.g. "a|b" gives ["a", "b"]; null or empty input
    /// gives null.
    /// </summary>
    private List<string> GetConfigList(string srcName)
    {
        if (String.IsNullOrEmpty(srcName))
        {
            return null;
        }
        string[] sources = srcName.Split(new char[] { '|' });
        return new List<string>(sources);
    }
    public AudioClip GetClip(string soundName)
    {
        AudioClip clip = new AudioClip();
        
        // A name seen before returns the same cached clip; a new name caches the clip created
        // above under that name.
        if (audioClipDic.ContainsKey(soundName))
        {
            clip = audioClipDic[soundName];
        }
        else if (clip != null)
        {
            audioClipDic.Add(soundName, clip);
        }
        else
        {
            Debuger.Log("找不到音频："+soundName);
        }
        return clip;
    }
    public AudioClip GetABClip(string soundName)
    {
        AudioClip clip = new AudioClip();

        if (audioClipDic.ContainsKey(soundName))
        {
            clip = audioClipDic[soundName];
        }
        else if (clip != null)
        {
            audioClipDic.Add(soundName, clip);
        }
        else
        {
            Debuger.Log("找不到音频：" + soundName);
        }
        return clip;
    }
    public AudioClip GetClip(SoundType type,int resID)
    {
        // Falls back to a new AudioClip when the type has no list or resID is not below its count.
        if(resDic.ContainsKey(type)&&resID<resDic[type].Count)
        {
            return GetClip(resDic[type][resID]);
        }
        return new AudioClip();
    }
    public AudioClip GetRandom(SoundType type)
    {
        if (resDic.ContainsKey(type))
        {
            // Random.Range with int arguments excludes the upper bound, so indices run from 0 to
            // Count-1. For an empty list it returns 0, which fails the count check in GetClip and
            // yields a new AudioClip.
            return GetClip(type, UnityEngine.Random.Range(0, resDic[type].Count));
        }
        return new AudioClip();
    }
}
