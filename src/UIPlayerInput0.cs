/*
 * Binds the three action buttons to the keys K, J and Space. It changes their labels, icons and
 * charge ability when ball ownership changes. Each OwnerChange event is classed as state 1 when
 * the local player has the ball, 2 when a teammate has it and 3 when an opponent has it. The skill
 * set for the controlled player's position and that state is then loaded from ConfigManager.
 */
using UnityEngine;
using Game;

public class UIPlayerInput0 {

	private SkillConfig[] curSkills;
	private MatchUINode node;
	private NGUIButtonHandler button1;
	private NGUIButtonHandler button2;
	private NGUIButtonHandler button3;
	private UnityStandardAssets.CrossPlatformInput.NGUIJoystickFix joystickFix;
	/// <summary>
	/// -1 matches no state, so the first OwnerChange always loads skills.
	/// </summary>
	private int curStatus = -1;

	public UIPlayerInput0(MatchUINode node){
		this.node = node;
		button1 = node.m_Button_Button1.gameObject.AddComponent<NGUIButtonHandler> ();
		button1.Name = "Action1";
		button1.mapkey = KeyCode.K;
		button2 = node.m_Button_Button2.gameObject.AddComponent<NGUIButtonHandler> ();
		button2.Name = "Action2";
		button2.mapkey = KeyCode.J;
		button3 = node.m_Button_Button3.gameObject.AddComponent<NGUIButtonHandler> ();
		button3.Name = "Action3";
		button3.mapkey = KeyCode.Space;
		joystickFix = node.GameObj_JoyStickFix.AddComponent<UnityStandardAssets.CrossPlatformInput.NGUIJoystickFix>();

		Singleton<MatchEventDispatcher>.Instance.AttachEvent (MatchEventKey.OwnerChange, OnOwnerChange);
	}

	private void OnOwnerChange(MatchEventData data){
		// Reset on every ownership event, even when the state does not change.
		NGUIButtonHandler.BtnDownTime = Mathf.Infinity;
		
		PlayerPos controlPlayerPos = TsiU.TSingleton<MatchPlayerManager>.Instance.SelfPlayer.PlayerPos;

		int targetState;

		if (!Singleton<MatchData>.Instance.IsSelfTeam (data.val0)) {
			targetState = 3;
		} else {
			if (Singleton<MatchData>.Instance.IsSelf (data.val0)) {
				targetState = 1;
			} else {
				targetState = 2;
			}
		}

		// Returning here when the state is unchanged leaves the shoot slider and the buttons as
		// they are.
		if (curStatus == targetState)
			return;

		UIShootStrength.Instance.CompleteShowSlider (false);
		curStatus = targetState;
		// Skill entries 0 to 2 go to buttons 1 to 3, so the array needs at least three entries. A
		// Charge of 1 lets that button be held to charge.
		curSkills = ConfigManager.GetPlayerSkill ((int)controlPlayerPos, targetState);
		button1.CanStrenth = (curSkills [0].Charge == 1);
		button2.CanStrenth = (curSkills [1].Charge == 1);
		button3.CanStrenth = (curSkills [2].Charge == 1);
		SetButtonStat (curSkills [0].Short, curSkills [1].Short, curSkills [2].Short, curSkills [0].Icon, curSkills [1].Icon, curSkills [2].Icon);
	}

	/// <summary>
	/// Each button needs a "Label" child with a UILabel and a "Button" child with a UISprite.
	/// </summary>
	private void SetButtonStat(string btn1txt, string btn2txt, string btn3txt, string sprite1txt, string sprite2txt, string sprite3txt){

		button1.transform.Find ("Label").GetComponent<UILabel> ().text = btn1txt;
		button2.transform.Find ("Label").GetComponent<UILabel> ().text = btn2txt;
		button3.transform.Find ("Label").GetComponent<UILabel> ().text = btn3txt;

		button1.transform.Find ("Button").GetComponent<UISprite> ().spriteName = sprite1txt;
		button2.transform.Find ("Button").GetComponent<UISprite> ().spriteName = sprite2txt;
		button3.transform.Find ("Button").GetComponent<UISprite> ().spriteName = sprite3txt;
	}
}
