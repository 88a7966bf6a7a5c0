/*
 * Unity entry component that boots the client. Awake sets the static instance, starts analytics
 * and, on agent builds, the platform SDK. It then initializes the managers, adds the runtime
 * components to its own GameObject and goes to login. Update handles the Escape key and drives
 * GameModule each frame, while quit and pause are passed on to the network managers, the SDK and
 * GameModule.
 */
using UnityEngine;
using System.Timers;
using System.Xml.Serialization;
using Game;
using TsiU;
using message;

public class GameCenter : MonoBehaviour
{
    public static GameCenter instance;
    
	#region Init
	void Awake()
	{
        instance = this;
		InitSDK ();
		// UIRoot has to be assigned first because the next line looks up LoadingUI beneath it.
		Singleton<UIManager>.Instance.UIRoot = GameObject.Find ("UI Root").transform.FindChild("Camera/Anchor").gameObject;
		DestroyImmediate (Singleton<UIManager>.Instance.UIRoot.transform.Find("LoadingUI").gameObject);
		//初始化资源
		Singleton<ResMgr>.Instance.Init();
		//GameCfg初始化
		GameCfg.GameConfig.Load ();
		//主要模块初始化
		Singleton<GameModule>.Instance.Init();
	    Singleton<UIManager>.Instance.Init ();
		Singleton<SceneUIManager>.Instance.Init();

		this.gameObject.AddComponent<MatchPool> ();
        this.gameObject.AddComponent< AudioManager>();
        this.gameObject.AddComponent<GameLogTool>();
        this.gameObject.AddComponent<SoundManager>();
        this.gameObject.AddComponent <MicPhoneCenterPlugins>();

        this.gameObject.AddComponent <P2PWorkUpdate>();

        this.gameObject.AddComponent <MicPhoneCenter>();




		//跳转到登录
		Singleton<SceneMgr>.Instance.GoLogin ();

        // These instances are read only after AddComponent above has created the components.
        MicPhoneCenter.instance.Init();
        P2PWorkUpdate.instance.Init();


		QualitySettings.SetQualityLevel (1);

		Application.targetFrameRate = 30;
		// 0.033 s is about 1/30 s, so physics steps line up with the 30 fps target.
		Time.fixedDeltaTime = 0.033f;
	}
	#endregion
	
	
	
	#region Update
	void Update()
    {
		if (Input.GetKeyUp(KeyCode.Escape))
        {
			// Escape also fires for the Android back key; agent builds that support the platform
			// exit dialog show it instead of quitting.
			if(GlobalCfg.IsAgent && FNSdkCallbackUnity.Instance.IsSupportFunction(FNSdkSupportFunction.FUNC_showPlatformExitDialog))
			{
				FNSdk.Instance().ShowExitDialog();
			}else
			{
	            Application.Quit();
			}
        }

		Singleton<GameModule>.Instance.Update ();
    }

	void OnApplicationQuit() { 
        NetManager.Instance.Destory();
        NetReqGWLoginManager.Instance.Destory();

		if (GlobalCfg.IsAgent) {
			FNSdk.Instance().ReleaseSDKAndExitApp();
		}
	}

	public void OnApplicationPause(bool paused)
	{
		Singleton<GameModule>.Instance.OnApplicationPause (paused);
	}
	#endregion
	
	
	#region SDK
	void InitSDK() {
		Umeng.Analytics.StartWithAppKeyAndChannelId ("YOUR_UMENG_APP_KEY", "街头球球");
		Umeng.Analytics.SetLogEnabled (false);

		if (GlobalCfg.IsAgent) {
			this.gameObject.AddComponent<FNSdkCallbackUnity> ();
			FNSdk.Instance ().SetDebug ("false");
			FNSdk.Instance ().SetAndroidCallbackUnityObjectName (this.gameObject.name);
			FNSdk.Instance ().InitSupportFuncCallBackUnity ();
			FNSdk.Instance ().HideFloatBar ();
		}
	}
	#endregion
}
