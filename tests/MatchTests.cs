/*
 * Plays matches in the player program against the server. A new account marked past the tutorial
 * chooses its role and enters a room. Typed keys, button presses and server commands such as goal,
 * halftime, end, drop, ai, kick, broadcast and speak are then checked in the UI dumps and the
 * server log. The in-process tests build match objects directly: players with their animation and
 * arrow, the scene's markers, the ball's shadow, the replayer, and the scaled match clock with
 * input sampling.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Game;
using UnityEngine;
using Xunit;

public class MatchTests
{
    static readonly string[] Login = { "wait 1", "click Button_CloseNoticeButton", "wait 2" };

    // A new account marked past the tutorial starts, chooses its role and enters a match (kick-off
    // about 4 s later); the lines follow.
    static string Match(GameRun run, params string[] lines)
    {
        // The first run creates account u10001 so the server command can mark it; the second run,
        // on the same prefs, then starts into role choice.
        run.Play(Login);
        run.Server.Command("tutorial-done u10001");
        // wait 5 covers the roughly 4 s to kick-off, so the given lines begin once play is under
        // way.
        return run.Play(Login.Concat(new[] { "click Button_StartGame", "wait 1", "click Button_EnterGame", "wait 5" }).Concat(lines).ToArray());
    }

    static string Line(string[] dump, string part)
    {
        // Gives an empty string when no line matches, so EndsWith and Contains checks fail with a
        // message and a test can assert that a line is absent.
        return dump.FirstOrDefault(l => l.Contains(part)) ?? "";
    }

    static float[] At(string[] dump, string part)
    {
        // Reads the signed integer pair of an 'at (x,y)' mark from the first matching line; index
        // 1 of the result is the second coordinate.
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
            // Dumped at 1.5 s, before the kick-off, so the countdown still shows with the clock at
            // 01:30 and the score at 0 : 0; six player items mean three a side.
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
            // Holding S for 0.3 s moves the own player, and pressing and releasing Button2 is the
            // steal, after which the buttons must show attack actions.
            string output = Match(run, "dump", "key S down", "wait 0.3", "key S up", "press Button_Button2 down", "press Button_Button2 up", "wait 0.5", "dump");
            // -2 is the dump taken before the inputs and -1 the one after.
            string[] before = GameRun.Dumped(output, -2), after = GameRun.Dumped(output);
            Assert.NotEqual(At(before, "Sprite_control")[1], At(after, "Sprite_control")[1]);
            // At least one of the six minimap markers must have moved along the second axis.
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
            // After the steal, Button1 is held for 0.5 s and dumped while still down, so the
            // strength slider shows a charge; releasing it sends the shot.
            string output = Match(run, "key S down", "wait 0.3", "key S up", "press Button_Button2 down", "press Button_Button2 up", "wait 0.5",
                "press Button_Button1 down", "wait 0.5", "dump", "press Button_Button1 up", "wait 1");
            // The slider line ends in '=value'; the text after the last '=' is parsed with the
            // invariant culture and must lie between 0.01 and 1.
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
            // @goal is sent once the earlier lines are echoed and the last wait has passed; 1 s
            // later the goal banner shows, 7 s after that the replay's skip button, and skipping
            // leaves the score at 1 : 0.
            string output = Match(run, "@goal home", "wait 1", "dump", "wait 7", "dump", "click Button_SkipReplay", "wait 1", "dump");
            Assert.Contains("GameObj_Goal/Label_GoalerNumber0", Line(GameRun.Dumped(output, -3), "Label_GoalerNumber0"));
            Assert.Contains("Button_SkipReplay", Line(GameRun.Dumped(output, -2), "Button_SkipReplay"));
            Assert.EndsWith("\"1 : 0\"", Line(GameRun.Dumped(output), "Label_Score"));
            Assert.Contains("cut-scene finished", run.ServerLog.ToString());
            // Only output before the quit is searched, so text printed while the player shuts down
            // does not count.
            Assert.DoesNotContain("Exception", output.Substring(0, output.LastIndexOf("> quit")));
        }
    }

    [Fact]
    public void HalfTimeRestartsTheClockForTheSecondHalf()
    {
        using (GameRun run = new GameRun())
        {
            string[] dump = GameRun.Dumped(Match(run, "@halftime", "wait 1", "dump"));
            // The open bracket limits the match to Label_T itself and not Label_Time.
            Assert.True(Line(dump, "Label_T [").EndsWith("\"下半场\""), string.Join("\n", dump));
            Assert.EndsWith("\"01:30\"", Line(dump, "Label_Time"));
        }
    }

    [Fact]
    public void MatchEndListsEveryPlayerAndGoesBackToTheLobbyWithTheMatchRecorded()
    {
        using (GameRun run = new GameRun())
        {
            // -2 is the end-screen dump; the last dump, back in the lobby, is the record list,
            // whose match count must now be 1.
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
            // After @drop u10001 and 4 s of waiting, the message box must hold the game-server
            // disconnect text.
            string[] dump = GameRun.Dumped(Match(run, "@drop u10001", "wait 4", "dump"));
            Assert.Contains("与游戏服务器断开连接", Line(dump, "uimessagebox(Clone)/GameObj_Root/Label_Content"));
        }
    }

    [Fact]
    public void AiManagementShowsItsTipAndAKickOutReturnsToTheLobbyWithTheMessage()
    {
        using (GameRun run = new GameRun())
        {
            // The dump 1 s after @ai shows the managed-play tip; after @kick, the last dump is
            // back on the login screen with the kick message.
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
            // Three positions of the own marker: at the start, after W for 1 s in the default goal
            // view, and after W for 1 s in person view.
            float[] start = At(GameRun.Dumped(output, -3), "Sprite_control"), goalView = At(GameRun.Dumped(output, -2), "Sprite_control"), personView = At(GameRun.Dumped(output), "Sprite_control");
            // W moves the marker one way along the second axis in goal view and the other way in
            // person view, so the two changes have opposite signs.
            Assert.True(Math.Sign(goalView[1] - start[1]) == -Math.Sign(personView[1] - goalView[1]), "W runs the other way in player view");

            // A new Play on the same prefs: the settings window must show person view checked and
            // goal view unchecked, with Line returning empty for the latter.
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
            // Mic is clicked 3 s into play and 1.2 s later the own speaking label shows; after
            // another 5 s, @speak 3 must bring up another speaker's name.
            string output = Match(run, "wait 3", "click Button_Mic", "wait 1.2", "dump", "wait 5", "@speak 3", "wait 1", "dump");
            Assert.Contains("你正在说话", Line(GameRun.Dumped(output, -2), "Label_SelfMicSpeakTimer"));
            Assert.Contains("GameObj_PlayMic/Label_PlayMicName", Line(GameRun.Dumped(output), "Label_PlayMicName"));
            Assert.Contains("speaks for 5 s (503)", run.ServerLog.ToString());
        }
    }

    // In-process: the game's match classes on the stand-in engine.

    sealed class LogCount : TsiU.TILoggerListener
    {
        public int Count;
        /// <summary>
        /// Counts every message passed to it, to show whether a logger listener still receives
        /// anything.
        /// </summary>
        public void log(string msg, TsiU.TLogger.LOGGER_CHANNEL channel) { Count++; }
    }

    static MatchPlayer Player(ulong id, int playerId, Vector3 position)
    {
        // Creates a match player, places it and registers it with MatchPlayerManager so match code
        // can find it.
        MatchPlayer player = MatchPlayer.CreatePlayer(id, playerId, "p" + id, false);
        player.transform.position = position;
        TsiU.TSingleton<MatchPlayerManager>.Instance.AddPlayer(player);
        return player;
    }

    [Fact]
    public void PlayersAnimateAndShowTheirArrowAndTheSceneAndStarterReleaseWhatTheyMade()
    {
        EngineHost.Reset();
        TsiU.TSingleton<MatchPlayerManager>.Instance.Reset();
        // Six users with player ids 0 to 5, the own user being id 1, give MatchData a full
        // three-a-side roster.
        message.m_login_toc login = new message.m_login_toc { user_id = 1 };
        for (int i = 0; i < 6; i++)
            login.user_list.Add(new message.p_user_info { id = (ulong)i + 1, player_id = i, name = "p" + i });
        MatchData.Instance.InitData(login);
        TsiU.TSingleton<MatchTimer>.Instance.ServerSyncInterval = 100;
        GameObject game = new GameObject("GameCenter");
        // GameStarter is looked up by name in the game assembly and receives InitMatch as a
        // message on the GameCenter object.
        game.AddComponent(typeof(MatchPlayer).Assembly.GetType("Game.GameStarter"));
        game.SendMessage("InitMatch");
        LogCount logs = new LogCount();
        TsiU.TSingleton<TsiU.TLogger>.Instance.AddLogListener(logs);
        MatchPlayer self = Player(1, 0, Vector3.zero);
        Player(4, 3, new Vector3(1, 0, 0));
        EngineHost.Frame(1f / 30);

        // A linear move with upper motion 5: after ten frames of animation updates, the upper
        // layer must have settled in the state named 5.
        self.SetMovementEvent(new MovementEvent(new message.p_movement_event { motion_type = message.MotionType.LinearMove, upper_motion_type = 5 }, 100));
        self.UpdateEvent(0f, 0f);
        for (int i = 0; i < 10; i++)
        {
            EngineHost.Frame(1f / 30);
            self.UpdateAnimation(0f, 1f / 30);
        }
        Animator animator = self.GetComponent<Animator>();
        Assert.False(animator.IsInTransition(MatchPlayer.UPPER_LAYER));
        Assert.Equal(Animator.StringToHash("5"), animator.GetCurrentAnimatorStateInfo(MatchPlayer.UPPER_LAYER).shortNameHash);

        Transform arrow = GameObject.Find("Arrow").transform;
        arrow.forward = Vector3.back; // turned away, the opponent 1 m off: the arrow is set to the player's facing again
        EngineHost.Frame(1f / 30);
        Assert.True(Vector3.Distance(self.transform.forward, arrow.forward) < 1e-4f);

        GameObject host = new GameObject("host");
        host.SetActive(false); // holds the scene's coroutines without starting the game
        GameCenter.instance = host.AddComponent<GameCenter>();
        TsiU.TSingleton<MatchPlayerManager>.Instance.SelfPlayer = self;
        MatchScene scene = new MatchScene();
        scene.Init();
        // Init must have made the player sector and the selection mark; Clear, destroying the
        // starter and one frame for the destroy to take effect must remove both.
        GameObject sector = GameObject.Find("playersector(Clone)"), mark = GameObject.Find("ftboll_xuanzhong2(Clone)");
        Assert.NotNull(sector);
        Assert.NotNull(mark);
        scene.Clear();
        UnityEngine.Object.Destroy(game);
        EngineHost.Frame(1f / 30);
        Assert.True(sector == null && mark == null);
        GameCenter.instance = null;
        // With the starter gone, a log call must reach no listener, including the counter added
        // above.
        logs.Count = 0;
        TsiU.TLogger.INFO("after the starter is gone");
        Assert.Equal(0, logs.Count);
        TsiU.TSingleton<MatchPlayerManager>.Instance.Reset();
        EngineHost.Reset();
    }

    [Fact]
    public void TheBallsShadowFollowsItAndAReplayWithAnEmptySeatRunsForItsDuration()
    {
        EngineHost.Reset();
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(ResMgr.Instance.GetObj("Match/Ball"));
        Ball ball = go.AddComponent<Ball>();
        ball.transform.position = new Vector3(1, 2, 3);
        ball.UpdateShadow();
        // The shadow sits under the ball at height 0.05, keeping its x and z.
        Assert.True(Vector3.Distance(new Vector3(1, 0.05f, 3), go.transform.Find("shadow").position) < 1e-4f);

        GameObject player = new GameObject("player");
        player.AddComponent<Animator>();
        MatchReplayer replayer = new MatchReplayer();
        // The second seat is empty; 200 samples of 0.1 s make 20 s of recording.
        replayer.StartRecord(new[] { player.transform, null }, ball);
        for (int i = 0; i < 200; i++)
            replayer.AddInfo(i * 0.1f, 0.1f);
        bool ended = false;
        // An 8 s replay at half speed takes 16 s: 140 frames of 0.1 s make 14 s, not yet done, and
        // 30 more reach 17 s, past the end.
        replayer.Replay(() => ended = true, 8f);
        for (int i = 0; i < 140; i++) // 7 s of the recording at half speed
        {
            EngineHost.Frame(0.1f);
            replayer.Update();
        }
        Assert.False(ended);
        for (int i = 0; i < 30; i++)
        {
            EngineHost.Frame(0.1f);
            replayer.Update();
        }
        Assert.True(ended);
        EngineHost.Reset();
    }

    [Fact]
    public void GameTimeRunsWithTheScaledClockAndInputIsSampledAtItsRateAfterAHitch()
    {
        EngineHost.Reset();
        Time.timeScale = 0.5f;
        EngineHost.Frame(0.1f);
        MatchTimer timer = new MatchTimer();
        timer.Init();
        timer.UpdateTime();
        // At time scale 0.5, a 0.1 s frame gives 0.05 s of game time.
        Assert.Equal(0.05f, timer.DeltaTime, 5);

        // UserControl is created through its non-public constructor and driven through reflection.
        object control = Activator.CreateInstance(typeof(MatchPlayer).Assembly.GetType("Game.UserControl"), true);
        Func<string, float, object> call = (method, gameTime) => control.GetType().GetMethod(method).Invoke(control, new object[] { gameTime });
        call("UpdateNextSampleTime", 10f); // sampled first at game time 10 s
        // After an update at 10.02 s, the next sample must fall after 10.04 s and no later than
        // 10.07 s.
        call("UpdateNextSampleTime", 10.02f);
        Assert.False((bool)call("IsSampleTimeExpired", 10.04f));
        Assert.True((bool)call("IsSampleTimeExpired", 10.07f));
        EngineHost.Reset();
    }
}
