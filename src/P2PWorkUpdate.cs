/*
 * Unity component for peer-to-peer voice chat. Awake publishes the instance, and Init starts
 * either the plugin UDP audio or P2PManager, chosen by MicPhoneCenterPlugins.isUsePluginsAudio.
 * Update pumps P2PManager only on the non-plugin path, and OnDestroy stops it on that same path.
 * Handle counts each incoming packet and routes it to MicPhoneCenter by its protocol byte.
 */
using UnityEngine;

public class P2PWorkUpdate : MonoBehaviour {

	public static P2PWorkUpdate instance {
		get;
		private set;
	}

	void Awake()
	{
		instance = this;
	}

	public void Init()
	{

		if(MicPhoneCenterPlugins.isUsePluginsAudio)
		{
			MicPhoneCenterPlugins.instance.InitUDPAudio();
		}
		else
		{
			Singleton<P2PManager>.Instance.Init ();
		}

	}

	void Update()
	{

		if(!MicPhoneCenterPlugins.isUsePluginsAudio)
		{
			Singleton<P2PManager>.Instance.Update ();
		}

	}

	public void Handle(byte protocal, P2PReadStream stream) {
		
		Debuger.Log ("收到语音协议：" + protocal);
		// Every packet is recorded in the traffic statistics before dispatch, including unknown
		// ones.
		NetSurveyMgr.Instance.OnReciveMsg (NetSurveyItemType.Udp,protocal, stream.GetLength());



		// Protocols 2 and 4 differ only in the sample rate passed (8000 vs 16000). Protocol 3 is
		// accepted and ignored.
		switch(protocal) {
		case P2PMessageType.REGISTER_MIC:
			MicPhoneCenter.instance.OnRegisterMic(stream);
			break;
			
		case P2PMessageType.SEND_MIC:
			MicPhoneCenter.instance.ReceiveMic(stream.ReadData<P2PMicInfo>(), 8000);
			break;
			
		case P2PMessageType.DEREGISTER_MIC:
			break;
			
		case 4:
			MicPhoneCenter.instance.ReceiveMic(stream.ReadData<P2PMicInfo>(), 16000);
			break;


		case P2PMessageType.SEND_LIVE_MIC:
			MicPhoneCenter.instance.ReceiveLiveMic(stream.ReadData<P2PMicInfo>(), 8000);

			break;

		default:
			Debuger.LogError("未知协议号:"+protocal);
			break;
		}
	}

	public void OnDestroy()
	{
		if(!MicPhoneCenterPlugins.isUsePluginsAudio)
		{
			Singleton<P2PManager>.Instance.StopListen ();
		}
	}
}
