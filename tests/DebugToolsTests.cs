/*
 * Attaches the game's debug and test components and checks that they run. The log overlay, the FPS
 * label and a batch of sample components run through the player program; testCamera1 and
 * Game.TestAnimationPlayer run in process. The camera test checks that the inspector speeds reach
 * MCamera1 after one frame. The animation test checks that bones keep their local placement on a
 * body moved by root motion, and that the mirrored action flips their x.
 */
using System.Linq;
using Game;
using Game.Cameras;
using UnityEngine;
using Xunit;

public class DebugToolsTests
{
    [Fact]
    public void LogOverlayListsTheGameLogsAndFpsShowsTheFrameRate()
    {
        using (GameRun run = new GameRun())
        {
            // GameLogTool is added with EnabelTool set and a label gets FPS; the first dump must
            // show 30 frames per second, and the last, taken after more UI clicks, must hold a GUI
            // label whose text begins with the RequestInitGameCenter log.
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
            // Button_RandomName is pressed, dragged 30 to the side and released, so SpinWithMouse
            // gets a drag to react to; the other components only have to run a second without an
            // exception.
            string output = run.Play("wait 1", "add GameCenter TestBall", "add GameCenter TestScene", "add GameCenter FingerGesturesSample",
                "add Button_RandomName SpinWithMouse", "press Button_RandomName down", "drag Button_RandomName 30 0", "press Button_RandomName up",
                "add GameCenter MeshFilter", "add GameCenter DrawHexagon", "add GameCenter Animator", "add GameCenter Game.TestAnimationPlayer",
                "add GameCenter CameraUITexture", "wait 1");
            Assert.DoesNotContain("Exception", output);
            Assert.DoesNotContain("\n! ", output);
            Assert.Contains("collided", output); // TestBall's ball reached the ground
        }
    }

    [Fact]
    public void CameraTestHandsBothInspectorSpeedsToTheCamera()
    {
        EngineHost.Reset();
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        testCamera1 test = camera.AddComponent<testCamera1>();
        test.Target = new GameObject("Player").AddComponent<MatchPlayer>().transform;
        test.xspeed = 0.3f;
        test.yspeed = 0.7f;
        // After one frame the camera object must carry an MCamera1 that holds both speeds set on
        // testCamera1.
        EngineHost.Frame(1f / 30);
        Assert.Equal(0.3f, camera.GetComponent<MCamera1>().xspeed);
        Assert.Equal(0.7f, camera.GetComponent<MCamera1>().yspeed);
        EngineHost.Reset();
    }

    [Fact]
    public void AnimationTestKeepsTheBonesOnTheMovedObjectAndMirrorsThemAcrossItsX()
    {
        EngineHost.Reset();
        // As this test plays them, action 10130 is the mirrored form of 130; both have zero key
        // and over times.
        RennoTro.AnimationDataLoader.Load("<Actions><Action ID=\"130\" Name=\"a\" KeyTime1=\"0\" KeyTime2=\"0\" OverTime=\"0\"/>"
            + "<Action ID=\"10130\" Name=\"b\" KeyTime1=\"0\" KeyTime2=\"0\" OverTime=\"0\"/></Actions>");
        GameObject body = new GameObject("Body");
        body.transform.position = new Vector3(10, 0, 5);   // moved and turned by root motion
        body.transform.rotation = Quaternion.Euler(0, 90, 0);
        Transform ball = new GameObject("Bone001").transform;
        ball.parent = body.transform;
        ball.localPosition = new Vector3(1, 1, 2);
        Transform movement = new GameObject("Bone002").transform;
        movement.parent = body.transform;
        movement.localPosition = new Vector3(1, 0, 0);
        movement.localRotation = Quaternion.Euler(0, 30, 0);
        Animator animator = body.AddComponent<Animator>();
        body.AddComponent(typeof(MatchPlayer).Assembly.GetType("Game.TestAnimationPlayer"));

        // Playing 130 for one frame must leave both bones at their local placement, even though
        // the body sits at (10,0,5) turned 90°; with 10130 only their x changes sign.
        animator.Play("130");
        EngineHost.Frame(1f / 30);
        Assert.True((ball.localPosition - new Vector3(1, 1, 2)).magnitude < 1e-3f, "ball bone at " + ball.localPosition);
        Assert.True((movement.localPosition - new Vector3(1, 0, 0)).magnitude < 1e-3f, "movement bone at " + movement.localPosition);
        Assert.True((movement.localRotation.eulerAngles - new Vector3(0, 30, 0)).magnitude < 0.1f, "movement bone turned to " + movement.localRotation.eulerAngles);

        animator.Play("10130");
        EngineHost.Frame(1f / 30);
        Assert.True((ball.localPosition - new Vector3(-1, 1, 2)).magnitude < 1e-3f, "mirrored ball bone at " + ball.localPosition);
        Assert.True((movement.localPosition - new Vector3(-1, 0, 0)).magnitude < 1e-3f, "mirrored movement bone at " + movement.localPosition);
        RennoTro.AnimationDataLoader.Unload();
        EngineHost.Reset();
    }
}
