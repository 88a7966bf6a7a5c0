/*
 * Drives the match audio after an engine reset: an AudioManager on a GameCenter object, the game
 * state set to Match, then MatchAudio started. The first test checks that a match sound plays and
 * that commentary picks from its tables without repeating the line just said. It also checks that
 * loaded tables skip empty items. The second test checks that the looping match music returns
 * after a pause and resume, and after a stop and start.
 */
using System.Linq;
using SoccerMatch;
using UnityEngine;
using Xunit;

public class AudioTests
{
    [Fact]
    public void MatchSoundsPlayOnTheirChannelsAndCommentaryFollowsTheTables()
    {
        EngineHost.Reset();
        new GameObject("GameCenter").AddComponent<AudioManager>();
        Singleton<GameData>.Instance.CurrentState = GameState.Match;
        Singleton<MatchAudio>.Instance.Start();
        // One frame at 30 fps lets the new components run before any sound is requested.
        EngineHost.Frame(1f / 30);

        Singleton<MatchAudio>.Instance.PlayMatchSound(SoundEvent.PASS);
        Assert.Contains(AudioManager.Instance.GetComponents<AudioSourceExt>(), s => s.IsPlaying);

        CommentaryConditions conditions = Singleton<MatchAudio>.Instance.conditions;
        // Reset clears the commentary history so both KICKOFF picks below start from the same
        // state; next and priority are passed by reference and carry from the first call into the
        // second.
        conditions.Reset();
        uint next = 0;
        int priority = 0;
        string first = conditions.getAudio(AudioEvent.KICKOFF, ref next, ref priority);
        string second = conditions.getAudio(AudioEvent.KICKOFF, ref next, ref priority);
        Assert.NotNull(Data_Audio.getCommentary(first));
        Assert.NotEqual(first, second); // a line just said is not repeated
        Assert.Contains("GOOD", CommentaryData.actionNames);
        Assert.Equal(CommentaryData.passtivePos.Count, CommentaryData.passtivePosNames.Count);

        // A table item without attributes leaves an empty slot that lookups pass over.
        Data_Audio.LoadSound("<sounds><item/><item id=\"S1\" f=\"a\"/></sounds>");
        Data_Audio.LoadCommentary("<commentary><item/><item id=\"C1\" f=\"b\"/></commentary>");
        Assert.Equal("a", Data_Audio.getSound("S1").File);
        Assert.Equal("b", Data_Audio.getCommentary("C1").File);
        // An id that is not in the table gives null.
        Assert.Null(Data_Audio.getSound("S2"));
        EngineHost.Reset();
    }

    [Fact]
    public void MatchMusicComesBackAfterAMuteAndAfterAStop()
    {
        EngineHost.Reset();
        GameObject holder = new GameObject("GameCenter");
        holder.AddComponent<AudioManager>();
        Singleton<GameData>.Instance.CurrentState = GameState.Match;
        Singleton<MatchAudio>.Instance.Start();
        // Runs 40 frames at 30 fps, about 1.33 s, then looks for a looping source louder than
        // 0.25, which is what counts as match music here.
        System.Func<bool> music = () =>
        {
            for (int i = 0; i < 40; i++) EngineHost.Frame(1f / 30);
            return holder.GetComponents<AudioSource>().Any(s => s.isPlaying && s.loop && s.volume > 0.25f);
        };
        Assert.True(music());

        Singleton<MatchAudio>.Instance.Dribble();
        Assert.Contains(holder.GetComponents<AudioSourceExt>(), s => s.IsPlaying);

        MatchAudioSource source = holder.GetComponent<MatchAudioSource>();
        // Pause(0) must silence the music, and Resume must bring it back within the 40 frames of
        // the next check.
        source.Pause(0);
        Assert.False(music());
        source.Resume();
        Assert.True(music(), "no music after a mute");

        Singleton<MatchAudio>.Instance.Stop();
        Assert.False(music());
        Singleton<MatchAudio>.Instance.Start();
        Assert.True(music(), "no music after a stop");
        EngineHost.Reset();
    }
}
