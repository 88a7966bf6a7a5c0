/*
 * Drives three match-scene components through the engine host and checks what they leave in the
 * scene: where MCamera0 puts the camera after Sync, when PlayerSector turns its mesh renderer on
 * and off, and whether BallNetEffect's material and depth texture are gone once its object is
 * destroyed. Each test calls EngineHost.Reset before and after. The sector test also puts back the
 * MatchData, MatchManager and MatchPlayerManager values it changes, because those singletons
 * outlive a single test.
 */
using Game;
using Game.Cameras;
using TsiU;
using UnityEngine;
using Xunit;

public class MatchViewTests
{
    [Fact]
    public void MatchCameraFacingDownThePitchStaysBehindAPlayerPastIt()
    {
        EngineHost.Reset();
        GameObject camera = new GameObject("MatchCamera");
        camera.AddComponent<Camera>();
        MCamera0 view = camera.AddComponent<MCamera0>();
        view.originPos = new Vector3(10, 5, 30);
        view.originR = new Vector3(20, 180, 0);   // the away side's camera looks towards -z
        view.Zmax = 46;
        view.Xmax = 33;
        // All three adjust flags are cleared before Init, so the asserted position comes from Sync
        // with those adjustments off.
        view.enableAdjustCameraY = view.enableAdjustCameraR = view.enableAdjust = false;
        Transform player = new GameObject("Player").transform;
        player.position = new Vector3(10, 0, 35);
        view.Init(player, new GameObject("Ball").transform);
        view.Sync();
        // With the view turned towards -z, a camera behind the player must sit at a larger z than
        // the player's 35.
        Assert.True(camera.transform.position.z > player.position.z, "camera at " + camera.transform.position);
        EngineHost.Reset();
    }

    [Fact]
    public void SectorStaysShownForATimeAfterTheTeammateLeaves()
    {
        EngineHost.Reset();
        // The current SelfPlayer is kept here and restored at the end, since the test swaps in an
        // empty one.
        message.p_user_info self = Singleton<MatchData>.Instance.SelfPlayer;
        Singleton<MatchData>.Instance.Total = 6;
        Singleton<MatchData>.Instance.SelfPlayer = new message.p_user_info();
        MatchManager.Instance.currentStatus = MatchStatus.Playing;
        MatchPlayer mate = new GameObject("Mate").AddComponent<MatchPlayer>();   // player 0, on our side
        TSingleton<MatchPlayerManager>.Instance.AddPlayer(mate);
        // The renderer the asserts read sits at the bottom of the PlayerSector → GameObject →
        // SectorMesh nesting under the object that carries PlayerSector.
        GameObject fx = new GameObject("PlayerSector");
        GameObject holder = new GameObject("GameObject");
        holder.transform.parent = fx.transform;
        GameObject mesh = new GameObject("SectorMesh");
        mesh.transform.parent = holder.transform;
        MeshRenderer sector = mesh.AddComponent<MeshRenderer>();
        PlayerSector logic = fx.AddComponent<PlayerSector>();
        logic.StartLogic();
        logic.PlayerID = 3;
        logic.Target = new GameObject("Opponent").transform;

        // Target is a fresh object at the origin, so the mate is 1 unit from it here and 20 units
        // away after the move below.
        mate.transform.position = new Vector3(0, 0, 1);
        EngineHost.Frame(0.1f);
        Assert.True(sector.enabled);
        mate.transform.position = new Vector3(0, 0, 20);
        EngineHost.Frame(0.1f);
        Assert.True(sector.enabled);   // kept for 1.5 seconds
        // Twenty more 0.1 s frames bring the time since the mate left to 2.1 s, past the 1.5 s
        // hold, so the renderer must now be off.
        for (int i = 0; i < 20; i++)
        {
            EngineHost.Frame(0.1f);
        }
        Assert.False(sector.enabled);

        // Shared singletons go back to their earlier values so later tests start from the same
        // match state.
        TSingleton<MatchPlayerManager>.Instance.Reset();
        MatchManager.Instance.currentStatus = MatchStatus.Init;
        Singleton<MatchData>.Instance.Total = 0;
        Singleton<MatchData>.Instance.SelfPlayer = self;
        EngineHost.Reset();
    }

    [Fact]
    public void NetEffectReleasesItsDepthTextureAndMaterialsWhenDestroyed()
    {
        EngineHost.Reset();
        GameObject net = new GameObject("Net_Home");
        MeshRenderer renderer = net.AddComponent<MeshRenderer>();
        net.AddComponent<BallNetEffect>();
        // One frame lets BallNetEffect put its depth texture on the renderer's material before
        // they are read.
        EngineHost.Frame(1f / 30);
        Material material = renderer.materials[0];
        Texture depth = material.GetTexture("_DepthTexture");
        Assert.True(depth != null);

        // Destroy is deferred, so frames run before the checks; Unity's == reports destroyed
        // objects as null, which is how the release of the texture and material is seen.
        Object.Destroy(net);
        EngineHost.Frame(1f / 30);
        EngineHost.Frame(1f / 30);
        Assert.True(depth == null);
        Assert.True(material == null);
        EngineHost.Reset();
    }
}
