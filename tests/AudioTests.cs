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
        EngineHost.Frame(1f / 30);

        Singleton<MatchAudio>.Instance.PlayMatchSound(SoundEvent.PASS);
        Assert.Contains(AudioManager.Instance.GetComponents<AudioSourceExt>(), s => s.IsPlaying);

        CommentaryConditions conditions = Singleton<MatchAudio>.Instance.conditions;
        conditions.Reset();
        uint next = 0;
        int priority = 0;
        string first = conditions.getAudio(AudioEvent.KICKOFF, ref next, ref priority);
        string second = conditions.getAudio(AudioEvent.KICKOFF, ref next, ref priority);
        Assert.NotNull(Data_Audio.getCommentary(first));
        Assert.NotEqual(first, second); // a line just said is not repeated
        EngineHost.Reset();
    }
}
