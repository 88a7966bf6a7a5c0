/*
 * Drives scripted game sessions through GameRun to check the tutorial. Each test appends key,
 * button, click, wait and dump commands to the shared Start prefix, plays them, then checks lines
 * from the dumps and the server log.
 */
using System.Linq;
using Xunit;

public class TutorialTests
{
    // A new account's first start: the instruction and the coach's first two lines closed.
    static readonly string[] Start = { "wait 1", "click Button_CloseNoticeButton", "wait 2", "click Button_StartGame", "wait 6",
        "click Button_CloseInstruction", "wait 0.5", "click Button_CloseGril", "wait 0.5", "click Button_CloseGril", "wait 0.5" };

    static string Line(string[] dump, string part)
    {
        // The empty-string fallback means an absent line makes the asserts below fail on an empty
        // string rather than on null.
        return dump.FirstOrDefault(l => l.Contains(part)) ?? "";
    }

    [Fact]
    public void NewAccountPlaysTheTutorialThroughAndIsThenSentToRoleChoose()
    {
        using (GameRun run = new GameRun())
        {
            // After Start: hold S for 3.5 seconds, hold Action1 for 0.6 seconds, tap Action2
            // twice, then confirm the end screen and start again, with a dump after each phase.
            string output = run.Play(Start.Concat(new[] {
                "key S down", "wait 3.5", "key S up", "wait 1", "dump",
                "click Button_BoradMask", "wait 0.5", "click Button_BoradMask", "wait 0.5", "click Button_CloseGril", "wait 0.5",
                "button Action1 down", "wait 0.6", "button Action1 up", "wait 3", "dump",
                "click Button_BoradMask", "wait 8", "click Button_BoradMask", "wait 0.5", "click Button_CloseGril", "wait 0.5",
                "button Action2 down", "button Action2 up", "wait 3", "click Button_BoradMask", "wait 0.5",
                "button Action2 down", "button Action2 up", "wait 3", "click Button_BoradMask", "wait 0.5", "click Button_CloseGril", "wait 1", "dump",
                "click Button_EndOK", "wait 3", "click Button_StartGame", "wait 1.5", "dump" }).ToArray());
            // The four dumps in the script are read with -4, -3, -2 and no index.
            Assert.Contains("很好！继续把球带进光圈", Line(GameRun.Dumped(output, -4), "Label_BoardContent"));
            Assert.Contains("漂亮的射门", Line(GameRun.Dumped(output, -3), "Label_BoardContent"));
            Assert.EndsWith("\"Lv.2\"", Line(GameRun.Dumped(output, -2), "uimatchend(Clone)/GameObj_EXP/Label_EXPLevel"));
            Assert.Contains("uirolechoose(Clone)", Line(GameRun.Dumped(output), "Button_EnterGame"));
            Assert.Contains("account u10001 guide index -1", run.ServerLog.ToString());
        }
    }

    [Fact]
    public void AGoalOutsideTheLessonResetsTheStep()
    {
        using (GameRun run = new GameRun())
        {
            // Action1 is pressed right after Start without first moving with S, so the goal comes
            // before the lesson asks for it.
            string output = run.Play(Start.Concat(new[] { "button Action1 down", "wait 0.6", "button Action1 up", "wait 6", "dump" }).ToArray());
            Assert.Contains("把球带到前方的光圈里", Line(GameRun.Dumped(output), "Label_GirlContent"));
            Assert.Contains("tutorial 2 step 1 failed", run.ServerLog.ToString());
        }
    }
}
