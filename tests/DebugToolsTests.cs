using System.Linq;
using Xunit;

public class DebugToolsTests
{
    [Fact]
    public void LogOverlayListsTheGameLogsAndFpsShowsTheFrameRate()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play("wait 1", "add GameCenter GameLogTool EnabelTool=true", "add Label_UID FPS", "wait 1", "dump",
                "gui DEBUG", "click Button_CloseNoticeButton", "wait 1", "click Button_MyCenter", "wait 1", "dump");
            Assert.Contains(GameRun.Dumped(output, 0), l => l.EndsWith("Label_UID [UILabel] \"FPS:30\""));
            Assert.Contains("GUI [Label] \"Log:RequestInitGameCenter", output.Substring(output.LastIndexOf("> dump")));
        }
    }

    [Fact]
    public void DebugComponentsRunWhenAttachedInThePlayer()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play("wait 1", "add GameCenter TestBall", "add GameCenter TestScene", "add GameCenter FingerGesturesSample",
                "add Button_RandomName SpinWithMouse", "press Button_RandomName down", "drag Button_RandomName 30 0", "press Button_RandomName up",
                "add GameCenter MeshFilter", "add GameCenter DrawHexagon", "add GameCenter Animator", "add GameCenter Game.TestAnimationPlayer",
                "add GameCenter CameraUITexture", "wait 1");
            Assert.DoesNotContain("Exception", output);
            Assert.DoesNotContain("\n! ", output);
            Assert.Contains("collided", output); // TestBall's ball reached the ground
        }
    }
}
