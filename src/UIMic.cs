/*
 * Shows the local player's voice-chat state each frame: a timer and volume slider while recording,
 * a grey, disabled mic button while another player talks or voice is off, and a panel naming the
 * current speaker. The owner must call Update every frame. Recorder state comes from
 * MicPhoneCenterPlugins when plugin audio is in use and from MicPhoneCenter otherwise. The mic
 * button starts a recording through GameModule.ToSpeak.
 */
using UnityEngine;

public class UIMic {

	private MatchUINode node;

	public UIMic(MatchUINode node){
		this.node = node;
		node.m_Button_Mic.onClick = OnMicBtn;
		node.GameObj_PlayMic.SetActive (false);
	}

	public void Update(){
		OnUpdateSelfMicSpeak ();
		OnUpdatePlayMic ();
	}

	/// <summary>
	/// With voice turned off, a tip is shown instead. Otherwise a recording starts only when
	/// nothing is being recorded or played back.
	/// </summary>
	private void OnMicBtn(BaseUIButton btn) {
		if(!Singleton<MicData>.Instance.IsTalkON){
			Singleton<UIManager>.Instance.ShowTip("请在个人中心更改语音设置，以便收发语音");
			return;
		}
		if(!MicPhoneCenter.instance.isRecording && !MicPhoneCenter.instance.isTalking){
			Singleton<GameModule>.Instance.ToSpeak (OnMic);
		}
	}
	private bool isRecording;
	private float leftTime;
	private float RecordVolume;
	private bool isLiving;
	public void OnMic(int cost) {
	}

	/// <summary>
	/// Each activeSelf check skips SetActive when the object is already in the wanted state.
	/// </summary>
	private void OnUpdateSelfMicSpeak(){
		if (MicPhoneCenterPlugins.isUsePluginsAudio) {
			isRecording = MicPhoneCenterPlugins.instance.isRecording;
			leftTime = MicPhoneCenterPlugins.instance.leftTime;
			RecordVolume = MicPhoneCenterPlugins.instance.RecordVolume;
			isLiving = MicPhoneCenterPlugins.instance.isLiving;
		}else{
			isRecording = MicPhoneCenter.instance.isRecording;
			leftTime = MicPhoneCenter.instance.leftTime;
			RecordVolume = MicPhoneCenter.instance.RecordVolume;
			isLiving = MicPhoneCenter.instance.isLiving;
		}


		if (isRecording) {
			if (!node.Label_MicTimer.gameObject.activeSelf)
				node.Label_MicTimer.gameObject.SetActive (true);
			// The remaining time is truncated, so 4.7 s shows as "4".
			node.Label_MicTimer.text = ((int)leftTime).ToString ();
			if (node.Sprite_Mic.gameObject.activeSelf)
				node.Sprite_Mic.gameObject.SetActive (false);
			if (!node.Slider_SelfMicSpeak.gameObject.activeSelf)
				node.Slider_SelfMicSpeak.gameObject.SetActive (true);
			// Each frame the slider moves deltaTime*30 of the way toward RecordVolume. At 60 fps
			// that is half the gap; at 30 fps or slower t reaches 1 and the slider jumps straight
			// to the volume.
			node.Slider_SelfMicSpeak.value = Mathf.Lerp (node.Slider_SelfMicSpeak.value, RecordVolume, Time.deltaTime*30);
			node.Label_SelfMicSpeakTimer.text = string.Format ("你正在说话({0})", node.Label_MicTimer.text);
		} else {
			// The button's collider is turned off while someone else talks or voice is off, so
			// taps are ignored.
			if(!MicPhoneCenter.instance.isTalking && Singleton<MicData>.Instance.IsTalkON){
				node.Sprite_MicBG.spriteName = "circle_06";
				node.Sprite_Mic.color = new Color32 (172, 20, 0, 255);
				node.m_Button_Mic.GetComponent<BoxCollider> ().enabled = true;
			}else{
				node.Sprite_MicBG.spriteName = "circle_05";
				node.Sprite_Mic.color = new Color32 (125, 115, 114, 255);
				node.m_Button_Mic.GetComponent<BoxCollider> ().enabled = false;
			}
			if (node.Label_MicTimer.gameObject.activeSelf)
				node.Label_MicTimer.gameObject.SetActive (false);
			if (!node.Sprite_Mic.gameObject.activeSelf)
				node.Sprite_Mic.gameObject.SetActive (true);
			if (node.Slider_SelfMicSpeak.gameObject.activeSelf)
				node.Slider_SelfMicSpeak.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// The speaker's name is written only when the panel turns on, so a new speaker does not update
	/// it while the panel stays on.
	/// </summary>
	private void OnUpdatePlayMic() {
		if (MicPhoneCenter.instance.isTalking) {
			if (!node.GameObj_PlayMic.activeSelf) {
				node.GameObj_PlayMic.SetActive (true);
				node.Label_PlayMicName.text = MicPhoneCenter.instance.TalkingPlayerName;
				node.Label_PlayMicName.gameObject.SetActive (true);
			}
		} else {
			if (node.GameObj_PlayMic.activeSelf) {
				node.GameObj_PlayMic.SetActive (false);
				node.Label_PlayMicName.text = string.Empty;
			}
		}
	}

}
