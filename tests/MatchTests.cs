using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MatchTests
{
    static readonly string[] Login = { "wait 1", "click Button_CloseNoticeButton", "wait 2" };

    // A new account marked past the tutorial starts, chooses its role and enters a match (kick-off
    // about 4 s later); the lines follow.
    static string Match(GameRun run, params string[] lines)
    {
        run.Play(Login);
        run.Server.Command("tutorial-done u10001");
        return run.Play(Login.Concat(new[] { "click Button_StartGame", "wait 1", "click Button_EnterGame", "wait 5" }).Concat(lines).ToArray());
    }

    static string Line(string[] dump, string part)
    {
        return dump.FirstOrDefault(l => l.Contains(part)) ?? "";
    }

    static float[] At(string[] dump, string part)
    {
        Match m = Regex.Match(Line(dump, part), @"at \((-?\d+),(-?\d+)\)");
        Assert.True(m.Success, part);
        return new[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) };
    }

    [Fact]
    public void EnteringTheMatchPlacesThePlayersAndShowsCountdownTimeScoreAndPing()
    {
        using (GameRun run = new GameRun())
        {
            run.Play(Login);
            run.Server.Command("tutorial-done u10001");
            string output = run.Play(Login.Concat(new[] { "click Button_StartGame", "wait 1", "click Button_EnterGame", "wait 1.5", "dump" }).ToArray());
            string[] dump = GameRun.Dumped(output);
            Assert.Contains("GameObj_CountDown", Line(dump, "GameObj_CountDown"));
            Assert.EndsWith("\"0 : 0\"", Line(dump, "Label_Score"));
            Assert.EndsWith("\"01:30\"", Line(dump, "Label_Time"));
            Assert.Equal(6, dump.Count(l => Regex.IsMatch(l, @"GameObj_Title/PlayerItem\d/Mame")));
            Assert.Matches(@"Label_NetDelay \[UILabel\] ""\d+MS""", Line(dump, "Label_NetDelay"));
            Assert.Contains("in new room 1 (Free3v3/Default)", run.ServerLog.ToString());
        }
    }

    [Fact]
    public void InputMovesThePlayerOnTheMinimapAndAStealTurnsTheButtonsToAttack()
    {
        using (GameRun run = new GameRun())
        {
            string output = Match(run, "dump", "key S down", "wait 0.3", "key S up", "press Button_Button2 down", "press Button_Button2 up", "wait 0.5", "dump");
            string[] before = GameRun.Dumped(output, -2), after = GameRun.Dumped(output);
            Assert.NotEqual(At(before, "Sprite_control")[1], At(after, "Sprite_control")[1]);
            Assert.Contains(Enumerable.Range(0, 6), i => At(before, "PlayerItem" + i + "/Position/NameBG")[1] != At(after, "PlayerItem" + i + "/Position/NameBG")[1]);
            Assert.EndsWith("\"大脚\"", Line(after, "Button_Button1/Label"));
            Assert.EndsWith("\"传球\"", Line(after, "Button_Button2/Label"));
            Assert.Contains("key 3 down, state 3", run.ServerLog.ToString());
        }
    }

    [Fact]
    public void ChargingAShotShowsItsStrengthAndSendsIt()
    {
        using (GameRun run = new GameRun())
        {
            string output = Match(run, "key S down", "wait 0.3", "key S up", "press Button_Button2 down", "press Button_Button2 up", "wait 0.5",
                "press Button_Button1 down", "wait 0.5", "dump", "press Button_Button1 up", "wait 1");
            float strength = float.Parse(Line(GameRun.Dumped(output), "Slider_Strength").Split('=').Last(), CultureInfo.InvariantCulture);
            Assert.InRange(strength, 0.01f, 1f);
            Assert.Matches(@"shoots, strength 0\.\d\d", run.ServerLog.ToString());
        }
    }

    [Fact]
    public void GoalChangesTheScoreAndItsReplayCanBeSkipped()
    {
        using (GameRun run = new GameRun())
        {
            string output = Match(run, "@goal home", "wait 1", "dump", "wait 7", "dump", "click Button_SkipReplay", "wait 1", "dump");
            Assert.Contains("GameObj_Goal/Label_GoalerNumber0", Line(GameRun.Dumped(output, -3), "Label_GoalerNumber0"));
            Assert.Contains("Button_SkipReplay", Line(GameRun.Dumped(output, -2), "Button_SkipReplay"));
            Assert.EndsWith("\"1 : 0\"", Line(GameRun.Dumped(output), "Label_Score"));
            Assert.Contains("cut-scene finished", run.ServerLog.ToString());
            Assert.DoesNotContain("Exception", output.Substring(0, output.LastIndexOf("> quit")));
        }
    }

    [Fact]
    public void HalfTimeRestartsTheClockForTheSecondHalf()
    {
        using (GameRun run = new GameRun())
        {
            string[] dump = GameRun.Dumped(Match(run, "@halftime", "wait 1", "dump"));
            Assert.True(Line(dump, "Label_T [").EndsWith("\"下半场\""), string.Join("\n", dump));
            Assert.EndsWith("\"01:30\"", Line(dump, "Label_Time"));
        }
    }

    [Fact]
    public void MatchEndListsEveryPlayerAndGoesBackToTheLobbyWithTheMatchRecorded()
    {
        using (GameRun run = new GameRun())
        {
            string output = Match(run, "@goal home", "wait 1", "@end", "wait 2", "dump", "click Button_EndOK", "wait 2",
                "click Button_MyCenter", "wait 1", "click Button_Record", "wait 1", "dump");
            string[] end = GameRun.Dumped(output, -2);
            Assert.EndsWith("\"胜利\"", Line(end, "Label_GameEnd"));
            Assert.Equal(6, end.Count(l => l.Contains("matchendplayeritem(Clone)/Label_Name")));
            Assert.EndsWith("\"1\"", Line(GameRun.Dumped(output), "Item_2_RoleCenterRecordItem/Row_Num/Label_Num"));
        }
    }

    [Fact]
    public void LosingTheGameServerShowsTheDisconnectBox()
    {
        using (GameRun run = new GameRun())
        {
            string[] dump = GameRun.Dumped(Match(run, "@drop u10001", "wait 4", "dump"));
            Assert.Contains("与游戏服务器断开连接", Line(dump, "uimessagebox(Clone)/GameObj_Root/Label_Content"));
        }
    }

    [Fact]
    public void AiManagementShowsItsTipAndAKickOutReturnsToTheLobbyWithTheMessage()
    {
        using (GameRun run = new GameRun())
        {
            string output = Match(run, "@ai u10001 on", "wait 1", "dump", "@kick u10001", "wait 2", "dump");
            Assert.Contains("自动托管中", Line(GameRun.Dumped(output, -2), "Label_AITip"));
            string[] lobby = GameRun.Dumped(output);
            Assert.Contains("被踢出", Line(lobby, "uimessagebox(Clone)/GameObj_Root/Label_Content"));
            Assert.Contains("uilogin(Clone)", Line(lobby, "Button_StartGame"));
        }
    }

    [Fact]
    public void PlayerViewSettingTurnsTheCameraAndIsKeptAfterARestart()
    {
        using (GameRun run = new GameRun())
        {
            string output = Match(run, "dump", "key W down", "wait 1", "key W up", "dump",
                "click Button_Setting", "click Button_PersonView", "click Button_Close", "wait 0.5", "key W down", "wait 1", "key W up", "dump");
            float[] start = At(GameRun.Dumped(output, -3), "Sprite_control"), goalView = At(GameRun.Dumped(output, -2), "Sprite_control"), personView = At(GameRun.Dumped(output), "Sprite_control");
            Assert.True(Math.Sign(goalView[1] - start[1]) == -Math.Sign(personView[1] - goalView[1]), "W runs the other way in player view");

            output = run.Play(Login.Concat(new[] { "click Button_StartGame", "wait 1", "click Button_EnterGame", "wait 2", "click Button_Setting", "wait 0.5", "dump" }).ToArray());
            string[] settings = GameRun.Dumped(output);
            Assert.Contains("Button_PersonView/checked", Line(settings, "Button_PersonView/checked"));
            Assert.Equal("", Line(settings, "Button_GoalView/checked"));
        }
    }

    [Fact]
    public void SystemBroadcastTypedOnTheServerShowsInTheSystemNotice()
    {
        using (GameRun run = new GameRun())
        {
            string[] dump = GameRun.Dumped(Match(run, "@broadcast 今晚八点停服维护", "wait 1", "dump"));
            Assert.Contains("今晚八点停服维护", Line(dump, "Label_Notice"));
        }
    }

    [Fact]
    public void MicButtonAsksToSpeakAndAnotherSpeakerIsShown()
    {
        using (GameRun run = new GameRun())
        {
            string output = Match(run, "wait 3", "click Button_Mic", "wait 1.2", "dump", "wait 5", "@speak 3", "wait 1", "dump");
            Assert.Contains("你正在说话", Line(GameRun.Dumped(output, -2), "Label_SelfMicSpeakTimer"));
            Assert.Contains("GameObj_PlayMic/Label_PlayMicName", Line(GameRun.Dumped(output), "Label_PlayMicName"));
            Assert.Contains("speaks for 5 s (503)", run.ServerLog.ToString());
        }
    }
}
