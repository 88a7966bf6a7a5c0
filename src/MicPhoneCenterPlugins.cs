/*
 * Drives microphone and voice-chat state for the live room and passes each action to a same-named
 * Java method on the current Android activity; on other platforms only the C# state changes.
 * StartLive/StopLive wrap a live session, and StartRecordMic/EndRecordMic wrap a recording.
 * Update, run each frame by Unity, counts down a timed recording and redraws a random
 * RecordVolume. It also ends the music fade begun by StartReciveNetSpeak and starts the native
 * recorder half a second after recording begins. Game music is muted while recording, lowered to
 * 0.1 during incoming speech, and restored to 1 afterwards.
 */
using Game;
using message;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoPhoGames.USpeak.Core;
using MoPhoGames.USpeak.Interface;
using MoPhoGames.USpeak.Core.Cam;
using MoPhoGames.USpeak.Codec;
//操作api 顺序
/*
 * 1.StartLive  进入直播间 开始使用麦克风
 * 2.StopLive 停止直播  结束麦克风采集
 * 3.StartRecordMic 扣扣语音界面 开始录制麦克风
 * 4.EndRecordMic 扣扣语音界面 结束录制麦克风
*/
public class MicPhoneCenterPlugins : MonoBehaviour
{
    /// <summary>
    /// Set by StartReciveNetSpeak; while true, Update counts fadeTime down, then restores music and
    /// calls NoticeStopSpeak.
    /// </summary>
    private bool isFadeMusic = false;
    private float fadeTime;
    /// <summary>
    /// Set by StartRecordMic; Update waits soundDelayTime (0.5 s) before calling StartMicRecoder,
    /// then clears it.
    /// </summary>
    private bool isBeginDelay;
    private float serverRecordVolume;
    /// <summary>
    /// Seconds until RecordVolume is redrawn; after the first expiry it is reset to 0.1 each time.
    /// </summary>
    public float duatTime = 0.2f;
    private string IPStr = "";
    private float soundDelayTime = 0.5f;


    private bool isReciveSoundBuffer = false;//是否收到服务器声音包
    private bool isSendSoundBuffer = false;

    private bool isNetStartSendSpeak = false;//是否开始监听发送变量
    private bool isNetStartReciveSpeak = false;//是否开始监听接收变量

    /// <summary>
    /// Shared by the send and receive speech checks in CheckSpeak; StartSendNetSpeak and
    /// StartReciveNetSpeak each reset it to 5 seconds.
    /// </summary>
    private float waitTime = 5;
    public static int RTime = 7;
    public static bool isUsePluginsAudio = true;

    public static bool isUseNoMicNew = true;

    /// <summary>
    /// Set in Awake to the most recently awakened component; other code reaches the plugin through
    /// it.
    /// </summary>
    public static MicPhoneCenterPlugins instance { get; private set; }

    void Awake()
    {
        instance = this;
        isUsePluginsAudio = true; //策划需求 全部改先client的语音
        Init();//第一次进来调用
        RefreshIOSMicModel();
    }

    public void Init()
    {
        isRecord = false;
        leftTime = 0;
    }

    public bool isLiving { get; private set; }
    public bool isRecording { get; private set; }
    /// <summary>
    /// isRecord stays true from StartRecordMic until EndRecordMic, while isRecording marks only a
    /// timed recording (time &gt; 0) whose countdown Update keeps in leftTime.
    /// </summary>
    public bool isRecord { get; private set; }
    public float leftTime { get; private set; }
    public float RecordVolume { get; private set; }
    public void StartLive()
    {
        isLiving = true;
        // Each native call looks up UnityPlayer.currentActivity and invokes the Java method of the
        // same name on it, only on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("StartLive", new object[] { });
                }
            }
        }
        // Passing 0 skips the timed branch of StartRecordMic, so the live session records with no
        // countdown until StopLive.
        StartRecordMic(0);
    }
    public void StopLive()
    {
        isLiving = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("StopLive", new object[] { });
                }
            }
        }
        // EndRecordMic restores music volume unless a timed recording is still running, then stops
        // the native recorder.
        EndRecordMic();
    }


    public void StartRecordMic(uint time)
    {
        // For a timed start, StopLive runs first: it clears isLiving and runs EndRecordMic, which
        // sets isRecord false but leaves the volume muted because isRecording is already true. The
        // block below then runs and mutes music.
        if (!isRecording && time > 0)
        {
            isRecording = true;
            leftTime = time;
            StopLive();
        }

        // A repeat call while isRecord is true skips this block, so it cannot restart the delay or
        // reset leftTime.
        if (!isRecord)
        {
            isRecord = true;
            SoundManager.Instance.setAllVol(0);
            leftTime = time;
            isBeginDelay = true;
            soundDelayTime = 0.5f;
        }
    }
    public void EndRecordMic()
    {
        // During a timed recording the music stays muted; Update clears isRecording before calling
        // this when the countdown ends, so the volume is restored then.
        if (!isRecording)
        {
            SoundManager.Instance.setAllVol(1);
        }

        isRecord = false;
        StopMicRecoder();
    }

    public void Update()
    {
        if (isRecord)
        {
            if (isRecording)
            {
                // Example: StartRecordMic(7) sets leftTime to 7; after about 7 seconds of frames
                // it drops below 0 and the recording ends. The return skips the fade and delay
                // checks for that frame.
                if (leftTime < 0)
                {
                    isRecording = false;
                    EndRecordMic();
                    return;
                }
                else
                {
                    leftTime -= Time.deltaTime;
                }
            }
            if (duatTime < 0)
            {
                duatTime = 0.1f;
                // RecordVolume is a random level from 0.3 to 1.0, redrawn every 0.1 s.
                RecordVolume = UnityEngine.Random.RandomRange(0.3f, 1.0f) * 1.0f;

            }
            duatTime -= Time.deltaTime;

        }
        if (isFadeMusic)
        {
            if (fadeTime < 0)
            {
                isFadeMusic = false;
                // Music is restored only if no recording started during the fade, since recording
                // keeps it muted.
                if (!isRecord)
                {
                    SoundManager.Instance.setAllVol(1);
                }
                NoticeStopSpeak();
                return;
            }
            else
            {
                fadeTime -= Time.deltaTime;
            }
        }
        if (isBeginDelay)
        {
            if (soundDelayTime < 0)
            {
                // After the 0.5 s wait the native recorder starts once, and soundDelayTime is
                // reset for the next StartRecordMic.
                soundDelayTime = 0.5f;
                isBeginDelay = false;
                StartMicRecoder();
            }
            soundDelayTime -= Time.deltaTime;

        }
    }
    public void RecordSamples(string samplesValue)
    {
        // The level arrives as text; float.Parse uses the current culture and throws on
        // non-numeric input. Example: "-200" gives 200 × 0.005 = 1.0. The flag tells CheckSpeak
        // that outgoing audio was seen.
        serverRecordVolume = Mathf.Abs(float.Parse(samplesValue)) * 0.005f;
        isSendSoundBuffer = true;
    }
    public void PlaySamples(string arg)
    {
        // Only records that incoming audio arrived; the argument is not read.
        isReciveSoundBuffer = true;
    }
    public void CheckOpenMicTip(string str)
    {
    }
    public void SetUDPIP(string param)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("SetUDPIP", new object[] { param });
                }
            }
        }
        // Keeps the text before the first '|', e.g. "a|b" gives "a"; a string with no '|' is kept
        // whole.
        IPStr = param.Split('|')[0];
    }
    public void InitUDPAudio()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("InitUDPAudio", new object[] { });
                }
            }
        }
    }
    public void RegisterMic()
    {
        // Builds "room|team|player", writing 0 for a team ID not above 0 and 0 in place of the
        // player ID when isRealSelf is set. Example: room 12, team 3, not real self, player 45
        // gives "12|3|45".
        var param = Singleton<MicData>.Instance.MicRoomID.ToString();
        if (Singleton<MicData>.Instance.TeamID > 0)
        {
            param += "|" + Singleton<MicData>.Instance.TeamID;
        }
        else
        {
            param += "|" + "0";
        }


        if (!Singleton<MicData>.Instance.isRealSelf)
        {
            param += "|" + Singleton<MicData>.Instance.SelfPlayerID.ToString();//玩家
        }
        else
        {
            param += "|" + "0";//真实主播
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("RegisterMic", new object[] { param });
                }
            }
        }
    }
    public void DegisterMic()
    {
        var param = Singleton<MicData>.Instance.MicRoomID.ToString();
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("DegisterMic", new object[] { param });
                }
            }
        }
        // Also tells the native side that speech has stopped, as the fade end in Update does.
        NoticeStopSpeak();
    }
    public void StartMicRecoder()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("StartMicRecoder", new object[] { });
                }
            }
        }
    }
    public void StopMicRecoder()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("StopMicRecoder", new object[] { });
                }
            }
        }
    }
    public void NoticeStartSpeak()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("NoticeStartSpeak", new object[] { });
                }
            }
        }
    }
    public void NoticeStopSpeak()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("NoticeStopSpeak", new object[] { });
                }
            }
        }

    }

    public void ShieldSpeakMic(ulong _userID)
    {
        // Joins the MicData ID and the target user ID with '|'; BackShieldSpeakMic builds the same
        // string.
        var param = Singleton<MicData>.Instance.ID + "|" + _userID.ToString();
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("ShieldSpeakMic", new object[] { param });
                }
            }
        }
    }
    public void BackShieldSpeakMic(ulong _userID)
    {
        var param = Singleton<MicData>.Instance.ID + "|" + _userID.ToString();

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("BackShieldSpeakMic", new object[] { param });
                }
            }
        }
    }
    public void SetRecordModel(string option)
    {
    }

    //  ======================网络监听变量
    private void CheckSpeak()
    {
        // Both checks are skipped unless isUsePluginsAudio is set; Awake sets it true.
        if (!isUsePluginsAudio)
        { return; }
        if (isNetStartSendSpeak)//chekc send speak
        {
            // When the 5 s wait ends, reports 0 if no outgoing level arrived through
            // RecordSamples, or 2 if one did.
            if (waitTime <= 0)
            {
                isNetStartSendSpeak = false;
                if (!isSendSoundBuffer)
                {
                    SendSpeakCheck(0);
                }
                else
                {
                    SendSpeakCheck(2);
                }
            }
            waitTime -= Time.deltaTime;
        }
        if (isNetStartReciveSpeak)//chekc rec speak
        {
            // Both blocks count down the same waitTime, so with both checks active it runs out in
            // about half the time. State 3 is reported only when PlaySamples was not called.
            if (waitTime <= 0)
            {
                isNetStartReciveSpeak = false;
                if (!isReciveSoundBuffer)
                {
                    SendSpeakCheck(3);
                }
            }
            waitTime -= Time.deltaTime;
        }
    }
    private void SendSpeakCheck(int state)
    {
    }
    public void StartReciveNetSpeak(uint _leftTime)
    {
        isNetStartReciveSpeak = true;
        waitTime = 5;
        isReciveSoundBuffer = false;

        //加入淡入
        fadeTime = _leftTime;
        isFadeMusic = true;
        SoundManager.Instance.setAllVol(0.1f);
        NoticeStartSpeak();
    }
    public void StartSendNetSpeak()
    {
        isNetStartSendSpeak = true;
        waitTime = 5;
        isSendSoundBuffer = false;
    }
    private IEnumerator HttpBugRequest(params object[] args)
    {
        string url = "http://report.example/report?type=2&params=";
        int i = 0;
        // At least one argument is needed: with none, length is -1, the loop is skipped and
        // args[0] throws. Values are joined with commas, so 1, 2, 3 give "1,2,3".
        int length = args.Length - 1;
        for (; i < length; ++i)
        {
            url += args[i] + ",";
        }
        url += args[i];

        WWW www = new WWW(url);
        Debuger.Log("[语音反馈]" + www.url);
        // Yielding the WWW object suspends the coroutine until the request finishes; the body and
        // any error are then logged.
        yield return www;
        if (www.text != null)
        {
            Debuger.Log("[语音反馈]" + www.text);
        }
        if (www.error != null)
        {
            Debuger.Log("[语音反馈]" + www.error);
        }
    }



    public void RefreshIOSMicModel()
    {
    }
}
