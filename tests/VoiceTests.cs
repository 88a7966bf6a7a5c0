using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using message;
using StandIn.Server;
using UnityEngine;
using Xunit;

public class VoiceTests
{
    // Frames paced near real time (the voice arrives on real threads) until done or the time limit.
    static void FramesUntil(Func<bool> done, double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            EngineHost.Frame(1f / 30);
            Thread.Sleep(10);
        }
    }

    // The game's own voice path, which players never reach (MicPhoneCenterPlugins.Awake forces the plugin):
    // a server player's voice (`speak`) comes over UDP to MicPhoneCenter.ReceiveMic, fills its clip, lowers the music.
    [Fact]
    public void VoiceRelayedByTheServerFillsTheMicClipAndLowersTheMusicWhileItPlays()
    {
        EngineHost.Reset();
        bool registered = false;
        StandInServer server = new StandInServer(0) { Output = line => registered |= line.Contains("voice register 777 in room 5") };
        server.Start();
        try
        {
            GameObject center = new GameObject("GameCenter");
            center.AddComponent<AudioManager>();
            center.AddComponent<SoundManager>();
            center.AddComponent<MicPhoneCenterPlugins>();
            center.AddComponent<P2PWorkUpdate>();
            MicPhoneCenter mic = center.AddComponent<MicPhoneCenter>();
            MicPhoneCenterPlugins.isUsePluginsAudio = false;
            EngineHost.Frame(1f / 30);
            P2PWorkUpdate.instance.Init();
            Singleton<MicData>.Instance.ID = 777;
            Singleton<MicData>.Instance.MicRoomID = 5;
            mic.SetIP("127.0.0.1:" + server.Voice.Port);
            mic.RegisterMic();
            lock (server.Sync) server.Game.Rooms.Add(new Room(5, GameMode.Free3v3, GameModeDetail.Default));
            FramesUntil(() => registered, 5);
            Assert.Contains("to 1 registered client", server.Command("speak 1"));
            AudioSource voice = center.GetComponents<AudioSource>().First(s => s.clip != null && s.clip.name == "Mic");
            Func<float> loudest = () => { float[] d = new float[voice.clip.samples]; voice.clip.GetData(d, 0); return d.Max(x => Math.Abs(x)); };
            FramesUntil(() => mic.isTalking && loudest() > 0.1f, 10);
            Assert.True(mic.isTalking);
            Assert.True(loudest() > 0.1f, "no voice samples in the mic clip");
            Assert.Equal(0.07f, SoundManager.Instance.ASBackGround.volume, 3);
            FramesUntil(() => !mic.isTalking, 30);
            Assert.False(mic.isTalking);
            Assert.Equal(0.7f, SoundManager.Instance.ASBackGround.volume, 3);

            // A live voice packet (7) is played on the live player after its half-second buffer.
            AudioSource live = center.GetComponents<AudioSource>().First(s => s.clip != null && s.clip.name == "Live");
            mic.ReceiveLiveMic(new P2PMicInfo { PlayerID = 778, Datas = mic.Sample2Byte(Enumerable.Repeat(0.5f, 800).ToArray()) }, 8000);
            FramesUntil(() => live.isPlaying, 3);
            Assert.True(live.isPlaying, "the live voice is never played");
        }
        finally
        {
            server.Stop();
            MicPhoneCenterPlugins.isUsePluginsAudio = true;
            EngineHost.Reset();
        }
    }

    // The plugin path: another player's speech heard during a timed recording neither ends the
    // recording early nor brings the game sound back before the recording ends.
    [Fact]
    public void SpeechHeardWhileRecordingLeavesTheRecordingItsTimeAndTheSoundLow()
    {
        EngineHost.Reset();
        GameObject center = new GameObject("GameCenter");
        center.AddComponent<AudioManager>();
        center.AddComponent<SoundManager>();
        MicPhoneCenterPlugins plugins = center.AddComponent<MicPhoneCenterPlugins>();
        EngineHost.Frame(1f / 30);
        plugins.StartRecordMic(4);
        for (int i = 0; i < 30; i++) EngineHost.Frame(1f / 30);
        plugins.StartReciveNetSpeak(2);
        for (int i = 0; i < 75; i++) EngineHost.Frame(1f / 30);
        Assert.True(plugins.isRecording, "the recording ended early");
        Assert.InRange(plugins.leftTime, 0.2f, 0.8f);
        Assert.Equal(0.1f, SoundManager.Instance.ASEvent.volume);
        for (int i = 0; i < 30; i++) EngineHost.Frame(1f / 30);
        Assert.False(plugins.isRecording);
        Assert.Equal(1f, SoundManager.Instance.ASEvent.volume);
        EngineHost.Reset();
    }
}
