/*
 * Test scene setup that caps the frame rate at 30 on start.
 */
using UnityEngine; 

public class TestScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Application.targetFrameRate = 30;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
