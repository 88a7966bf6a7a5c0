/*
 * Captures microphone audio into a looping one-second clip, compresses each frame's new samples on
 * a Loom worker and sends them to the voice server at IP. It also decodes incoming voice into
 * clips at the offset each packet names. Update reads samples from RecordClip since recordIndex
 * and passes them to PreSendMic, which compresses them and returns to the main thread for SendMic.
 * ReceiveMic and ReceiveLiveMic decode off the main thread and write back with SetData; delayPlay
 * buffers half a second, plays, and lowers game volume until playback ends. When
 * MicPhoneCenterPlugins.isUsePluginsAudio is set, most public calls go to the plugin instead.
 * SetIP must come before RegisterMic or the packets go to a null endpoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;


public class MicPhoneCenter : MonoBehaviour
{
    /// <summary>
    /// Sample rate for capture and for the live clip, and also the length of the mic ring, because
    /// the mic clip is one second long and its position wraps every Freq samples.
    /// </summary>
    public static int Freq = 8000;
    /// <summary>
    /// Seconds of audio the incoming voice clip holds; StartPlayMic overwrites it.
    /// </summary>
    public static int RTime = 7;
    public static bool isOpenMic = true;

    private string[] Mics;

    public IPEndPoint IP { get; private set; }
    public AudioDecoder OldAudioDecoder;
    public AudioDecoder NewAudioDecoder;

    private AudioSource aud;

    private AudioSource liveAud;

    public float OverTime;
    public ulong TalkingPlayerID;
    public string TalkingPlayerName = string.Empty;
    public uint IsBaned;

    /// <summary>
    /// Compressed bytes sent since the last EndRecordMic, and bytes received in the current
    /// playback.
    /// </summary>
    private float complength;
    private float decomplength;
    private bool isRegisted;
    private float heartTime = -10f;

    public static MicPhoneCenter instance { get; private set; }

    /// <summary>
    /// The host part must be a numeric address, since IPAddress.Parse does no name lookup; input
    /// without a colon makes tmp[1] throw.
    /// </summary>
    public void SetIP(string ipport)
    {
        if (MicPhoneCenterPlugins.isUsePluginsAudio)
        {
            MicPhoneCenterPlugins.instance.SetUDPIP(ipport + "|" + Singleton<MicData>.Instance.ID);
            return;
        }
        string[] tmp = ipport.Split(':');
        IP = new IPEndPoint(IPAddress.Parse(tmp[0]), int.Parse(tmp[1]));
    }

    #region 禁言
    public List<ulong> NoSpeakList = new List<ulong>();
    public Dictionary<ulong, int> SpeakBanedDic = new Dictionary<ulong, int>();
    #endregion

    void Awake()
    {
        instance = this;
        #region AUDIO
        Mics = Microphone.devices;
        isOpenMic = true;
        OldAudioDecoder = AudioDecoder.Create(false);
        NewAudioDecoder = AudioDecoder.Create(true);
        #endregion
    }

    /// <summary>
    /// recordIndex counts consumed samples without wrapping, and offsetIndex is the mic position
    /// when capture began; sent indices are their difference.
    /// </summary>
    private int recordIndex = 0;
    private int offsetIndex = 0;

    void Start()
    {
        aud = gameObject.AddComponent<AudioSource>();
        // With the defaults this clip holds 8000 * 7 = 56000 samples, but ReceiveMic replaces it
        // before every new playback.
        aud.clip = AudioClip.Create("Mic", Freq * RTime, 1, Freq, false, false);

        liveAud = gameObject.AddComponent<AudioSource>();
        // A one-second live clip that is never recreated; ReceiveLiveMic writes into it at each
        // packet's offset.
        liveAud.clip = AudioClip.Create("Live", Freq * 1, 1, Freq, false, false);
        isRecord = false;
        StartMic();
    }

    public bool isLiving { get; private set; }
    public bool isRecording { get; private set; }
    public bool isRecord { get; private set; }
    public float leftTime { get; private set; }
    public bool isTalking
    {
        get
        {
            return Time.time < OverTime || aud.isPlaying;
        }
    }

    public AudioClip RecordClip;
    private int recordLength = 0;

    public float RecordVolume;

    private float recordTime;


    /// <summary>
    /// Passing 0 to StartRecordMic skips the timed branch, so live capture runs until StopLive.
    /// </summary>
    public void StartLive()
    {
        if(MicPhoneCenterPlugins.isUsePluginsAudio) 
        {
            if (MicPhoneCenterPlugins.instance.isLiving)
            {
                return;
            }
            MicPhoneCenterPlugins.instance.StartLive();
            return;
        }
        if (isLiving)
        {
            return;
        }
        isLiving = true;
        StartRecordMic(0);
    }

    public void StopLive()
    {
        if(MicPhoneCenterPlugins.isUsePluginsAudio) 
        {
            if (!MicPhoneCenterPlugins.instance.isLiving)
            {
                return;
            }
            MicPhoneCenterPlugins.instance.StopLive();
            return;
        }
        if (!isLiving)
        {
            return;
        }
        isLiving = false;
        EndRecordMic();
    }

    /// <summary>
    /// A time above zero starts a timed recording; its StopLive call ends any live session first,
    /// and the block below then restarts capture. Capture is set up only when it isn't already
    /// active and a device exists. Game sound is muted for the whole capture.
    /// </summary>
    public void StartRecordMic(uint time)
    {
        if(MicPhoneCenterPlugins.isUsePluginsAudio) 
        {
            MicPhoneCenterPlugins.instance.StartRecordMic(time);
            return;
        }
        #region BUG 5209319 & BUG 5209709
        // On Android devices flagged by IsMicBug, recording is refused with a tip and never
        // starts.
        if (Application.platform == RuntimePlatform.Android && IsMicBug())
        {
            Singleton<UIManager>.Instance.ShowTip("你的设备版本不支持实时语音");
            return;
        }
        #endregion
        if (!isRecording && time > 0)
        {
            isRecording = true;
            leftTime = time;
            recordTime = 0;
            complength = 0;
            decomplength = 0;
            StopLive();
        }
        if (!isRecord && Mics != null && Mics.Length > 0)
        {
            aud.Stop();
            liveAud.Stop();
            SoundManager.Instance.setAllVol(0);
            // On Android the mic is kept running by StartMic, so it is started here only on other
            // platforms.
            if (Application.platform != RuntimePlatform.Android)
            {
                MicrophoneStart();
            }
            // Deferred to Loom's next Update, where the mic is started if it still isn't running.
            // Both indices are then set to the current position, so samples captured before this
            // point are never sent.
            Loom.QueueOnMainThread(() =>
            {
                isRecord = true;
                if (!Microphone.IsRecording(Mics[0]))
                {
                    MicrophoneStart();
                }
                recordIndex = offsetIndex = Microphone.GetPosition(Mics[0]);
            });
        }
    }

    /// <summary>
    /// On Android the microphone is left running and only CloseMic stops it.
    /// </summary>
    public void EndRecordMic()
    {
        SoundManager.Instance.setAllVol(1);
        Debuger.Log("已发送：" + complength / 1024 + "KB");
        complength = 0;
        isRecord = false;
        TalkingPlayerName = string.Empty;
        if (Application.platform != RuntimePlatform.Android && Mics != null && Mics.Length != 0 && Microphone.IsRecording(Mics[0]))
        {
            Microphone.End(Mics[0]);
        }
    }

    /// <summary>
    /// Only the total time is kept; it sizes the next clip ReceiveMic creates.
    /// </summary>
    public void StartPlayMic(uint totaltime, uint lefttime)
    {
        RTime = (int)totaltime;
    }

    public void Update()
    {
        if (isRecord)
        {
            // A timed recording ends on the first frame after leftTime drops below zero; a live
            // session has isRecording false and never times out.
            if (isRecording)
            {
                if (leftTime < 0)
                {
                    recordTime = 0;
                    isRecording = false;
                    EndRecordMic();
                    return;
                }
                recordTime += Time.deltaTime;
                leftTime -= Time.deltaTime;
            }
            if (Mics != null && Mics.Length > 0)
            {
                // Since % binds tighter than -, this is (pos - readPos + Freq) % Freq with readPos
                // = recordIndex % Freq. For example, with Freq 8000 and recordIndex 15900, readPos
                // is 7900; a mic position of 200 gives (200 - 7900 + 8000) % 8000 = 300 new
                // samples.
                recordLength = (Microphone.GetPosition(Mics[0]) - recordIndex % MicPhoneCenter.Freq + Freq) % Freq;
            }

            Debuger.Log("recordLength: " + recordLength);
            if (recordLength > 0)
            {
                var samples = new float[recordLength];
                RecordClip.GetData(samples, recordIndex % MicPhoneCenter.Freq);
                // The peak of the chunk's first samples, scaled by 1.5, is published for level
                // display.
                RecordVolume = GetVolume(samples) * 1.5f;
                PreSendMic(recordIndex, recordLength, samples);
                // The index stays unwrapped, 15900 to 16200 in the example, so the offsets sent
                // keep rising.
                recordIndex += recordLength;
            }
        }
        else
        {
        }
        CheckSpeak();
    }

    /// <summary>
    /// Returns the largest absolute value among at most the first 30 samples, and 0 for an empty
    /// array.
    /// </summary>
    public float GetVolume(float[] samples)
    {
        float vl = 0;
        for (int i = 0; i < 30 && i < samples.Length; i++)
        {
            if (vl < Mathf.Abs(samples[i]))
            {
                vl = Mathf.Abs(samples[i]);
            }
        }
        return vl;
    }

    /// <summary>
    /// Outgoing audio always uses the decoder created with false; Byte2Sample picks the true
    /// decoder when callers pass curFreq == 16000.
    /// </summary>
    public byte[] Sample2Byte(float[] samples)
    {
        return OldAudioDecoder.CompressAudioData(samples);
    }

    public float[] Byte2Sample(byte[] inData, bool isNew = true)
    {
        if (isNew)
        {
            return NewAudioDecoder.DecompressAudioData(inData);
        }
        else
        {
            return OldAudioDecoder.DecompressAudioData(inData);
        }
    }

    /// <summary>
    /// Packet layout is ID, room, team (0 when TeamID isn't positive), then SelfPlayerID only when
    /// isRealSelf is false. Setting isRegisted lets delayPlay start playback and stops ReceiveMic
    /// from dropping this client's own packets.
    /// </summary>
    public void RegisterMic()
    {
        if (MicPhoneCenterPlugins.isUsePluginsAudio)
        {
            MicPhoneCenterPlugins.instance.RegisterMic();
            return;
        }
        Debuger.Log("注册1");
        if (!isOpenMic)
        {
            return;
        }
        P2PWriteStream sentStream = new P2PWriteStream();
        sentStream.WriteProtocal(P2PMessageType.REGISTER_MIC);
        sentStream.WriteULong(Singleton<MicData>.Instance.ID);
        sentStream.WriteUInt((uint)Singleton<MicData>.Instance.MicRoomID);
        if (Singleton<MicData>.Instance.TeamID > 0)
        {
            sentStream.WriteUInt((uint)Singleton<MicData>.Instance.TeamID);
        }
        else
        {
            sentStream.WriteUInt(0);
        }


        if (!Singleton<MicData>.Instance.isRealSelf)
        {
            sentStream.WriteULong(Singleton<MicData>.Instance.SelfPlayerID);
        }
        Singleton<P2PMessageManager>.Instance.SendMessage(sentStream, IP);
        isRegisted = true;
        isdelay = false;
        Debuger.Log("注册2");
    }

    /// <summary>
    /// Besides telling the server, stops both players and ends any capture, so no audio runs after
    /// leaving.
    /// </summary>
    public void DegisterMic()
    {
        if(MicPhoneCenterPlugins.isUsePluginsAudio) 
        {
            MicPhoneCenterPlugins.instance.DegisterMic();
            return;
        }
        if (!isOpenMic)
        {
            return;
        }
        Debuger.Log("反注册");
        P2PWriteStream sentStream = new P2PWriteStream();
        sentStream.WriteProtocal(P2PMessageType.DEREGISTER_MIC);
        sentStream.WriteULong(Singleton<MicData>.Instance.ID);
        sentStream.WriteUInt((uint)Singleton<MicData>.Instance.MicRoomID);
        Singleton<P2PMessageManager>.Instance.SendMessage(sentStream, IP);
        isRegisted = false;
        isdelay = false;
        if (aud.isPlaying)
        {
            aud.Stop();
        }
        if (liveAud.isPlaying)
        {
            liveAud.Stop();
        }
        EndRecordMic();
    }

    /// <summary>
    /// 禁言
    /// </summary>
    /// <param name="userID"></param>
    public void ShieldSpeakMic(ulong userID)
    {
        if(MicPhoneCenterPlugins.isUsePluginsAudio) 
        {
            MicPhoneCenterPlugins.instance.ShieldSpeakMic(userID);
            return;
        }
        if (!isOpenMic)
        {
            return;
        }
        // Sends this client's ID followed by the target user's ID.
        P2PWriteStream sentStream = new P2PWriteStream();
        sentStream.WriteProtocal(P2PMessageType.SHIELD_SPEAK);
        sentStream.WriteULong(Singleton<MicData>.Instance.ID);
        sentStream.WriteULong(userID);
        Singleton<P2PMessageManager>.Instance.SendMessage(sentStream, IP);
    }

    /// <summary>
    /// 解禁
    /// </summary>
    /// <param name="userID"></param>
    public void BackShieldSpeakMic(ulong userID)
    {
        if(MicPhoneCenterPlugins.isUsePluginsAudio) 
        {
            MicPhoneCenterPlugins.instance.BackShieldSpeakMic(userID);
            return;
        }
        if (!isOpenMic)
        {
            return;
        }
        P2PWriteStream sentStream = new P2PWriteStream();
        sentStream.WriteProtocal(P2PMessageType.SHIELD_SPEAK_BACK);
        sentStream.WriteULong(Singleton<MicData>.Instance.ID);
        sentStream.WriteULong(userID);
        Singleton<P2PMessageManager>.Instance.SendMessage(sentStream, IP);
    }

    public void OnRegisterMic(P2PReadStream stream)
    {
        ulong userID = stream.ReadULong();
        if (userID == Singleton<MicData>.Instance.ID)
        {
            Debuger.Log("注册成功");
        }
    }

    /// <summary>
    /// The worker copies the first length samples and compresses them. The send is posted back to
    /// the main thread, which reads offsetIndex at send time: index 5300 with offsetIndex 5000 goes
    /// out as 300.
    /// </summary>
    private void PreSendMic(int index, int length, float[] samples)
    {
        Loom.RunAsync(() =>
        {
            float[] data = new float[length];
            Array.Copy(samples, data, length);
            byte[] send = Sample2Byte(data);
            Loom.QueueOnMainThread(() =>
            {
                SendMic(index - offsetIndex, index - offsetIndex, send);
            });
        });
    }

    public void SendMic(int index, int offset, byte[] datas)
    {
        Debuger.Log("SendMic");
        // Counts bytes before sending.
        complength += datas.Length;
        P2PMicInfo micInfo = new P2PMicInfo(Singleton<MicData>.Instance.ID, index, offset, datas);
        P2PWriteStream sentStream = new P2PWriteStream();
        // The same payload is tagged live or normal by isLiving at the moment of sending.
        if (isLiving)
        {
            sentStream.WriteProtocal(P2PMessageType.SEND_LIVE_MIC);
        }
        else
        {
            sentStream.WriteProtocal(P2PMessageType.SEND_MIC);
        }
        sentStream.WriteData(micInfo);
        Singleton<P2PMessageManager>.Instance.SendMessage(sentStream, IP);
        if (datas != null && datas.Length > 0)
        {
            // Marks that audio went out, which CheckSpeak reads when its timer expires.
            isSendSoundBuffer = true;
        }
    }

    private bool isdelay = false;

    private bool isliveDelay = false;

    private bool isLivePlayingStart = false;

    private bool isLivePlayingState = false;

    private bool isReciveSoundBuffer = false;

    private bool isSendSoundBuffer = false;

    /// <summary>
    /// The default 16000 selects the new decoder; any other rate uses the old one.
    /// </summary>
    public void ReceiveMic(P2PMicInfo info, int curFreq = 16000)
    {
        isReciveSoundBuffer = true;
        Debuger.Log("rec offset:" + info.Offset * 1f / curFreq);
        // This client's own packets are ignored while it isn't registered.
        if (info.PlayerID == Singleton<MicData>.Instance.ID && !isRegisted)
        {
            Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            return;
        }
        // The first packet of an utterance, while nothing plays and no delay is pending, makes a
        // fresh clip with a quarter-second margin, for example 16000 * 7 + 4000 = 116000 samples,
        // and schedules playback from that packet's offset.
        if (!aud.isPlaying && !isdelay)
        {
            Debuger.Log("收到语音");
            decomplength = 0;
            aud.clip = AudioClip.Create("Mic", curFreq * RTime + curFreq / 4, 1, curFreq, false, false);
            StartCoroutine(delayPlay(info.Offset));
        }
        decomplength += info.Datas.Length;
        // Decoding runs on a worker, but SetData is a Unity call, so it is posted to the main
        // thread; errors from it, such as an offset past the clip, are only logged.
        Loom.RunAsync(() =>
        {
            float[] samples = Byte2Sample(info.Datas, curFreq == 16000);
            Loom.QueueOnMainThread(() =>
            {
                try
                {
                    if (samples != null)
                        aud.clip.SetData(samples, info.Offset);
                }
                catch (Exception e)
                {
                    Debuger.Log(e.Message);
                }
            });
        });
    }

    /// <summary>
    /// isdelay blocks further playback starts during the half-second buffer. If registration ends
    /// during the wait, playback is skipped and only the flag is reset.
    /// </summary>
    private IEnumerator delayPlay(int offset)
    {
        isdelay = true;
        yield return new WaitForSeconds(0.5f);
        if (isRegisted)
        {
            aud.Play();
            aud.timeSamples = offset;
            isdelay = false;
            // Game sound drops to 0.1 unless this client is broadcasting or playing live audio,
            // and the live player falls to 0.3; both are restored once the voice clip stops.
            if (!isLiving && !isLivePlayingState)
            {
                SoundManager.Instance.setAllVol(0.1f);
            }
            if (liveAud != null && liveAud.isPlaying)
            {
                liveAud.volume = 0.3f;
            }
            while (true)
            {
                yield return new WaitForEndOfFrame();
                if (!aud.isPlaying)
                {
                    if (!isLiving && !isLivePlayingState)
                    {
                        SoundManager.Instance.setAllVol(1);
                    }
                    if (liveAud != null && liveAud.isPlaying)
                    {
                        liveAud.volume = 1;
                    }
                    TalkingPlayerID = 0;
                    isdelay = false;
                    // Makes the next ReceiveLiveMic stop the live player once.
                    isLivePlayingStart = true;
                    Debuger.Log("已接收：" + decomplength / 1024 + "KB");
                    yield break;
                }
            }
        }
        else
        {
            isdelay = false;
        }
    }

    public void ReceiveLiveMic(P2PMicInfo info, int curFreq = 16000)
    {
        if (info.PlayerID == Singleton<MicData>.Instance.ID && !isRegisted)
        {
            Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            return;
        }
        // isLivePlayingStart, set by StartLiveAudClip or by delayPlay ending, makes the next live
        // packet stop liveAud.
        if (isLivePlayingStart)
        {
            liveAud.Stop();
        }
        if (!liveAud.isPlaying && !isliveDelay)
        {
            Debuger.Log("收到语音");
            decomplength = 0;
            StartCoroutine(liveDelayPlay(info.Offset));
            isLivePlayingStart = false;
        }
        decomplength += info.Datas.Length;
        Loom.RunAsync(() =>
        {
            float[] samples = Byte2Sample(info.Datas, curFreq == 16000);
            Loom.QueueOnMainThread(() =>
            {
                try
                {
                    if (samples != null)
                        liveAud.clip.SetData(samples, info.Offset);
                }
                catch (Exception e)
                {
                    Debuger.Log(e.Message);
                }
            });
        });
    }

    /// <summary>
    /// The live version of delayPlay: buffers half a second, plays from offset and keeps game
    /// volume at 0.1 until liveAud stops.
    /// </summary>
    private IEnumerator liveDelayPlay(int offset)
    {
        isliveDelay = true;
        yield return new WaitForSeconds(0.5f);
        if (isRegisted)
        {
            liveAud.Play();
            liveAud.timeSamples = offset;
            isliveDelay = false;
            SoundManager.Instance.setAllVol(0.1f);
            while (true)
            {
                yield return new WaitForEndOfFrame();
                if (!liveAud.isPlaying)
                {
                    SoundManager.Instance.setAllVol(1);
                    TalkingPlayerID = 0;
                    isliveDelay = false;
                    Debuger.Log("已接收：" + decomplength / 1024 + "KB");
                    yield break;
                }
            }
        }
        else
        {
            isliveDelay = false;
        }
    }

    public void StartLiveAudClip()
    {
        isLivePlayingStart = true;
        isLivePlayingState = true;
    }

    public void StopLiveAudClip()
    {
        isLivePlayingStart = false;
        isLivePlayingState = false;
        SoundManager.Instance.setAllVol(1);
    }

    /// <summary>
    /// Resets session state, including IP, so SetIP is needed again; isRegisted and the mic device
    /// are left as they are.
    /// </summary>
    public void Init()
    {
        isdelay = false;
        OverTime = 0;
        TalkingPlayerID = 0;
        TalkingPlayerName = string.Empty;
        recordIndex = 0;
        offsetIndex = 0;
        isRecord = false;
        isRecording = false;
        isLiving = false;
        leftTime = 0;
        recordLength = 0;
        IP = null;
        SoundManager.Instance.setAllVol(1);
        if (NoSpeakList != null)
        {
            NoSpeakList.Clear();
        }
        if (SpeakBanedDic != null)
        {
            SpeakBanedDic.Clear();
        }
    }

    /// <summary>
    /// Used on Android, where the mic stays open between recordings.
    /// </summary>
    public void CloseMic()
    {
        if (MicPhoneCenterPlugins.isUsePluginsAudio)
        {
            return;
        }
        #region Bug5213930
        if (Application.platform == RuntimePlatform.Android && !IsMicBug() && Mics != null && Mics.Length > 0)
        {
            Microphone.End(Mics[0]);
        }
        #endregion
    }

    public void StartMic()
    {
        if (MicPhoneCenterPlugins.isUsePluginsAudio) 
        {
            return;
        }
        #region Bug5213930
        if (Application.platform == RuntimePlatform.Android && !IsMicBug())
        {
            MicrophoneStart();
        }
        #endregion
    }

    /// <summary>
    /// Records a looping one-second clip, so the read position wraps at Freq; on failure the
    /// exception is logged and RecordClip keeps its previous value.
    /// </summary>
    private void MicrophoneStart()
    {
        if (Mics != null && Mics.Length > 0)
        {
            try
            {
                RecordClip = Microphone.Start(Mics[0], true, 1, Freq);
            }
            catch (Exception e)
            {
                Debuger.Log("Exception:" + e);
            }
        }
    }

    /// <summary>
    /// True only when the OS description contains a fixed substring, a screen side is under 1000
    /// pixels, and the device model lacks a fixed maker name.
    /// </summary>
    private bool IsMicBug()
    {
        string os = SystemInfo.operatingSystem;
        int index = os.IndexOf("4.1.2");
        if (index != -1)
        {
            return (Screen.width < 1000 || Screen.height < 1000) && SystemInfo.deviceModel.IndexOf("samsung") == -1;
        }
        return false;
    }

    #region 语音卡顿检查发包
    float waitTime = 5;

    bool isNetStartSendSpeak = false;

    bool isNetStartReciveSpeak = false;

    bool isNetRegisterSpeak = false;

    bool isRegisterUdp = false;

    /// <summary>
    /// Five seconds after StartSendNetSpeak, reports state 0 if nothing was sent and 2 otherwise;
    /// the receive check reports 3 only when nothing arrived. Both checks count down the same
    /// waitTime, so when both are active it falls twice as fast.
    /// </summary>
    public void CheckSpeak()
    {
        if(MicPhoneCenterPlugins.isUsePluginsAudio) 
        {
            return;
        }
        if (isNetStartSendSpeak)
        {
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
        if (isNetStartReciveSpeak)
        {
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
        if (IP == null)
        {
            return;
        }
    }

    public void StartReciveNetSpeak()
    {
        isNetStartReciveSpeak = true;
        waitTime = 5;
        isReciveSoundBuffer = false;
    }

    public void StartSendNetSpeak()
    {
        isNetStartSendSpeak = true;
        waitTime = 5;
        isSendSoundBuffer = false;
    }

    private IEnumerator HttpBugRequest(params object[] args)
    {
        string url = "http://report.game.example/report?type=2&params=";
        int i = 0;
        int length = args.Length - 1;
        while (i < length)
        {
            url += args[i].ToString() + ",";
            i++;
        }
        url += args[i].ToString();
        WWW www = new WWW(url);
        Debuger.Log("[卡顿反馈]" + www.url);
        yield return www;
        if (www.text != null)
        {
            Debuger.Log("[卡顿反馈]" + www.text);
        }
        if (www.error != null)
        {
            Debuger.Log("[卡顿反馈]" + www.error);
        }
    }
    #endregion
}
