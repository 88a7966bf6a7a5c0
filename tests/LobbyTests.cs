/*
 * Runs the player program against the server through GameRun and reads its UI dumps for the login
 * screen, the game notice, nickname checks, the reconnect box, role choice and the role centre.
 * Each GameRun keeps its player prefs across its Play calls, so a second Play starts as a
 * returning player. The last test works in process on PlayerSetting and checks that the saved
 * password is stored changed on disk and read back.
 */
using System.IO;
using System.Linq;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Waits for the start, closes the game notice and waits for the login to finish.
    /// </summary>
    static string[] Login = { "wait 1", "click Button_CloseNoticeButton", "wait 2" };

    static bool Shows(string[] dump, string part, string text = "")
    {
        // With text left empty, every line holding part matches, since any string contains the
        // empty string.
        return dump.Any(l => l.Contains(part) && l.Contains(text));
    }

    [Fact]
    public void StartShowsTheLoginScreenAndRandomNameDrawsFromTheConfig()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play("wait 1", "dump", "click Button_RandomName", "dump");
            string[] login = GameRun.Dumped(output, 0);
            foreach (string part in new[] { "uilogin(Clone)/Input_UserName", "Label_ServerName", "Label_ClientVersionTxt", "Label_UID", "Button_StartGame", "Button_MyCenter" })
            {
                Assert.True(Shows(login, part), part);
            }
            // The nickname is the text between the first pair of quotes on the input's line in the
            // last dump; it must appear quoted in the shipped RandomNameConfig.xml.
            string name = GameRun.Dumped(output).First(l => l.Contains("[UIInput]")).Split('"')[1];
            Assert.Contains("\"" + name + "\"", File.ReadAllText(Path.Combine(UnityEngine.EngineHost.ResourcesPath, "config/RandomNameConfig.xml")));
        }
    }

    [Fact]
    public void LoginReachesTheGatewayWithHeartbeatsAndASecondStartKeepsTheAccount()
    {
        using (GameRun run = new GameRun())
        {
            run.Play(Login);
            // The second Play is a new player process on the same prefs; the server log must show
            // one new account, two gateway logins and heartbeats, and no second account id.
            string output = run.Play(Login.Concat(new[] { "dump" }).ToArray());
            string log = run.ServerLog.ToString();
            Assert.True(log.Contains("/msg c=1 login u10001 (new account)") && log.Contains("/msg c=1 login u10001 guide"), log);
            Assert.True(System.Text.RegularExpressions.Regex.Matches(log, @"gateway #\d+ login u10001").Count == 2, log);
            Assert.True(log.Contains("heartbeat u10001") && !log.Contains("u10002"), log);
            Assert.True(Shows(GameRun.Dumped(output), "Label_UID", "u10001"));
        }
    }

    [Fact]
    public void LosingTheServerShowsTheReconnectBoxWhichClosesThroughItsButton()
    {
        using (GameRun run = new GameRun())
        {
            // @stop stops the server only once the player has echoed the login lines, so
            // Button_StartGame is clicked with the server gone.
            string output = run.Play(Login.Concat(new[] { "@stop", "click Button_StartGame", "wait 1", "dump", "click Button_Cancel", "wait 1", "dump" }).ToArray());
            Assert.True(Shows(GameRun.Dumped(output, 0), "uimessagebox(Clone)/GameObj_Root/Label_Content", "网关断开"));
            Assert.False(Shows(GameRun.Dumped(output), "uimessagebox"));
        }
    }

    [Fact]
    public void GameNoticeShowsTheConfiguredNoticeAndClosesThroughItsButton()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play("wait 1", "dump", "click Button_CloseNoticeButton", "wait 0.5", "dump");
            Assert.True(Shows(GameRun.Dumped(output, 0), "uigamenotice(Clone)/Label_NoticeText", "欢迎加入三对三街头足球赛"));
            Assert.False(Shows(GameRun.Dumped(output), "uigamenotice"));
        }
    }

    [Fact]
    public void NicknameWithABannedWordGetsTheTipWhichHidesAgain()
    {
        using (GameRun run = new GameRun())
        {
            // After 0.5 s the banned-word tip is shown; 4 s later it is gone, and no /login
            // request has reached the server.
            string output = run.Play("wait 1", "type Input_UserName TheAdmin", "click Button_StartGame", "wait 0.5", "dump", "wait 4", "dump");
            Assert.True(Shows(GameRun.Dumped(output, 0), "Label_Tip", "呢称包含敏感词"));
            Assert.False(Shows(GameRun.Dumped(output), "Label_Tip"));
            Assert.DoesNotContain("/login", run.ServerLog.ToString());
        }
    }

    [Fact]
    public void RoleChooseSendsTheChosenRoleAndItsSkillsIntoTheMatch()
    {
        using (GameRun run = new GameRun())
        {
            run.Play(Login);
            // Marks the account between the two runs, so the next start leads into role choice.
            run.Server.Command("tutorial-done u10001");
            // The first dump shows the first role's skill list and the second shows the list after
            // Button_RightArrow; entering the game sends the shown role and its skill ids to the
            // server.
            string output = run.Play(Login.Concat(new[] { "click Button_StartGame", "wait 1", "dump", "click Button_RightArrow", "wait 0.5", "dump", "click Button_EnterGame", "wait 2" }).ToArray());
            Assert.True(Shows(GameRun.Dumped(output, 0), "uirolechoose(Clone)/Trans_SkillItem/0/Label_SkillName", "射门"));
            Assert.True(Shows(GameRun.Dumped(output, 1), "uirolechoose(Clone)/Trans_SkillItem/0/Label_SkillName", "传球"));
            Assert.Contains("JOB_MIDFIELDER, skills [102,109,105]", run.ServerLog.ToString());
        }
    }

    [Fact]
    public void RoleCentreShowsTheRoleItsAttributesAndItsRecords()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play(Login.Concat(new[] { "click Button_MyCenter", "wait 1", "dump", "click Button_RoleAttr", "wait 0.5", "dump", "click Button_Close", "click Button_Record", "wait 1", "dump" }).ToArray());
            Assert.True(Shows(GameRun.Dumped(output, 0), "uirolecenter(Clone)/Label_Lv", "Lv.1"));
            Assert.True(Shows(GameRun.Dumped(output, 1), "uirolecenterattr(Clone)/Row_Speed/Label_Speed", "85"));
            Assert.True(Shows(GameRun.Dumped(output, 2), "Item_2_RoleCenterRecordItem/Row_Num/Label_Num", "0"));
            Assert.Contains("c=15 role statistics u10001", run.ServerLog.ToString());
        }
    }

    // The password the login server hands out is kept for the next start, not in plain text; one
    // kept in plain text by an earlier version is still read.
    [Fact]
    public void SavedPasswordIsKeptProtectedAndReadBack()
    {
        // A fresh folder for player prefs; finally removes it and sets the path back to null so
        // later tests use the default.
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid().ToString("N"));
        UnityEngine.EngineHost.PersistentDataPath = prefs;
        try
        {
            // Setting Pwd writes playerprefs.txt at once, and the file must not hold the password
            // as given.
            new PlayerSetting().Pwd = "bc27caddd37aa7fe";
            Assert.DoesNotContain("bc27caddd37aa7fe", File.ReadAllText(Path.Combine(prefs, "playerprefs.txt")));
            UnityEngine.EngineHost.PersistentDataPath = prefs;
            Assert.Equal("bc27caddd37aa7fe", new PlayerSetting().Pwd);
            // A plain string under key pdw, the way an older save kept it, must come back
            // unchanged.
            UnityEngine.PlayerPrefs.SetString("pdw", "plainpassword");
            Assert.Equal("plainpassword", new PlayerSetting().Pwd);
        }
        finally
        {
            UnityEngine.EngineHost.PersistentDataPath = null;
            Directory.Delete(prefs, true);
        }
    }
}
