/*
 * Settings popup that switches the camera between mode 0 and mode 1 and toggles background and
 * effect audio. Every handler changes the shared setting first and then calls updateCheck, so the
 * button highlights always mirror PlayerSetting and AudioManager. A camera change is applied to
 * the live camera only while the game is in the Match state. Outside a match only the setting is
 * stored.
 */
using UnityEngine;
using TsiU;
using DG.Tweening;
using Game;

public class UIGameSetting : BaseUI
{
	private GameSettingUINode ui;

	protected override void OnAwake()
	{
		base.OnAwake();
		ui = new GameSettingUINode();
		ui.InitListen(this.transform);
		ui.m_Button_GoalView.onClick = OnGoalViewButton;
		ui.m_Button_PersonView.onClick = OnPersonViewButton;
		ui.m_Button_AudioBg.onClick = OnAudioBgButton;
		ui.m_Button_AudioSound.onClick = OnAudioSoundButton;

		ui.m_Button_Close.onClick = OnCloseButton;
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		updateCheck();
	}

	private void OnAudioBgButton(BaseUIButton btn)
	{
		// The background toggle goes through CloseBack, passing the negated closeBack flag. The
		// effect toggle below just flips the closeMusic field.
		AudioManager.Instance.CloseBack(!AudioManager.Instance.closeBack);
		updateCheck();
	}
	private void OnAudioSoundButton(BaseUIButton btn)
	{
		AudioManager.Instance.closeMusic = !AudioManager.Instance.closeMusic;
		updateCheck();
	}

	private void OnCloseButton(BaseUIButton btn)
	{
		Singleton<UIManager>.Instance.CloseUI<UIGameSetting>();
		updateCheck();
	}

	private void OnGoalViewButton(BaseUIButton btn)
	{
		Singleton<PlayerSetting>.Instance.CameraMode = 0;
		if (Singleton<GameData>.Instance.CurrentState == GameState.Match)
		{
			Singleton<MatchCameraManager>.Instance.SwitchCamera();
		}
		updateCheck();
	}

	private void OnPersonViewButton(BaseUIButton btn)
	{
		Singleton<PlayerSetting>.Instance.CameraMode = 1;
		if (Singleton<GameData>.Instance.CurrentState == GameState.Match)
		{
			Singleton<MatchCameraManager>.Instance.SwitchCamera();
		}
		updateCheck();
	}

	/// <summary>
	/// Both camera buttons are cleared first, so at most one is highlighted. A CameraMode other
	/// than 0 or 1 leaves both unselected. The audio buttons show as selected while their "closed"
	/// flag is false.
	/// </summary>
	private void updateCheck()
	{
		UIUtil.SelectBtn(ui.m_Button_GoalView.transform, false);
		UIUtil.SelectBtn(ui.m_Button_PersonView.transform, false);

		if (Singleton<PlayerSetting>.Instance.CameraMode == 0)
		{
			UIUtil.SelectBtn(ui.m_Button_GoalView.transform, true);
		}
		else if (Singleton<PlayerSetting>.Instance.CameraMode == 1)
		{
			UIUtil.SelectBtn(ui.m_Button_PersonView.transform, true);
		}

		UIUtil.SelectBtn(ui.m_Button_AudioSound.transform, !AudioManager.Instance.closeMusic);
		UIUtil.SelectBtn(ui.m_Button_AudioBg.transform, !AudioManager.Instance.closeBack);

	}
}
