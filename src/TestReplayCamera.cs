/*
 * Test harness that builds a ReplayCameraController on the scene object named ReplayCamera. It
 * initialises it with player and ball, starts with everything disabled, and ticks it every frame.
 */
using Game.Cameras;
using UnityEngine; 


public class TestReplayCamera : MonoBehaviour {

    private ReplayCameraController replayController;

    public Transform player;
    public Transform ball;

	// Use this for initialization
	void Start () {

        replayController = new ReplayCameraController (GameObject.Find ("ReplayCamera").transform);

        replayController.Init (player, ball);
        replayController.DisableAll();

	}
	
	// Update is called once per frame
	void Update () {
        replayController.Update();
	}
}
