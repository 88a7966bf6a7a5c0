/*
 * Test harness for MCamera1. Start adds the camera component, initialises it with Target and Ball,
 * sets the attack side to Right and sets the MatchData holder to -1. Update copies fov and every
 * inspector offset into the camera each frame, so values can be tuned live. OnGUI gives buttons to
 * switch camera mode or to set the holder to player 0 or back to -1.
 */
using UnityEngine; 

using Game.Cameras;

public class testCamera1 : MonoBehaviour {
	MCamera1 camera0;
	
	
	public Vector3 OriginPos;
	public Vector3 OriginRot;
	
	
	public Vector3 OriginPos1;
	public Vector3 OriginRot1;
	
	
	public Vector3 OriginPos2;
	public Vector3 OriginRot2;
	
	
	public Vector3 OriginPos3;
	public Vector3 OriginRot3;
	
	
	public Vector3 OriginPos3_1;
	public Vector3 OriginRot3_1;
	
	
	public Vector3 OriginPos4;
	public Vector3 OriginRot4;
	
	public Vector3 OriginPos5;
	public Vector3 OriginRot5;
	
	
	public float fov;
	
	/// <summary>
	/// Indexed by camera0.mode in OnGUI, so mode values must stay between 0 and 3.
	/// </summary>
	private string[] modenames = new string[] { "开球", "带球", "射门", "无球" };
	
	
	public Transform Target;
	public Transform Ball;
	
	
	public float xspeed;
	public float yspeed;
	
	// Use this for initialization
	void Start () {
		Debug.Log("testCamera1");
		camera0 = gameObject.AddComponent<MCamera1>();
		
		camera0.Init(Target, Ball);
		
		camera0.xspeed = xspeed;
		camera0.yspeed = yspeed;
		
		camera0.side = AttackSide.Right;
		
		
		
		Singleton<MatchData>.Instance.CurrentHolder = -1;
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// These values are reapplied every frame, so inspector values overwrite any change made to
		// these fields elsewhere.
		camera0.fov = fov;
		
		camera0.RelativePos = OriginPos;
		camera0.RelativeOri = OriginRot;
		
		
		camera0.RelativePos1 = OriginPos1;
		camera0.RelativeOri1 = OriginRot1;
		
		
		camera0.RelativePos2 = OriginPos2;
		camera0.RelativeOri2 = OriginRot2;
		
		
		camera0.RelativePos3 = OriginPos3;
		camera0.RelativeOri3 = OriginRot3;
		
		
		camera0.RelativePos3_1 = OriginPos3_1;
		camera0.RelativeOri3_1 = OriginRot3_1;
		
		
		camera0.RelativePos4 = OriginPos4;
		camera0.RelativeOri4 = OriginRot4;
		
		
		camera0.RelativePos5 = OriginPos5;
		camera0.RelativeOri5 = OriginRot5;
		
		
		
		
	}
	
	
	void OnGUI()
	{
		GUILayout.BeginVertical();
		
		if (GUILayout.Button("开场"))
		{
			camera0.SwitchMode(MCamera1.KICKOFF);
		}
		
		if (GUILayout.Button("射门"))
		{
			camera0.SwitchMode(MCamera1.ACTION);
		}
		
		if(GUILayout.Button("带球"))
		{
			Singleton<MatchData>.Instance.CurrentHolder = 0;
		}
		
		if(GUILayout.Button("无球"))
		{
			Singleton<MatchData>.Instance.CurrentHolder = -1;
		}
		GUILayout.Label("mode:" + modenames[camera0.mode]);
		
		GUILayout.EndVertical();
	}
}
