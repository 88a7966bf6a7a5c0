/*
 * Runs the goal overlay and the kickoff that follows it, driven by match events. A Goal event
 * stores the scorer and the scoring team and fills the score and scorer widgets. A coroutine on
 * the main UI then plays two tweened panels and raises Goal_UI_Finish, either after five seconds
 * or earlier through the skip button. Replay_Finish fades in the black background, and Cut_Finish
 * starts a second coroutine that shows the restart text, hides the background and raises
 * Camera_Dribble. Each coroutine is kept in a field so that its end method can stop it, whether it
 * runs to the end or is cut short.
 */
using UnityEngine;
using System.Collections;
using Game;

public class UIGoal {
	private MatchUINode node;
	private BaseUI mainui;
	private MatchPlayer goalPlayer;
	private int goalteam;
	/// <summary>
	/// Each component is a fraction of 256, for example 153/256 for the gray channels.
	/// </summary>
	private Color GRAY = new Color(0.59765625f, 0.59765625f, 0.59765625f, 1f);
	private Color HIGH = new Color(0.99609375f, 0.92578125f, 0.30859375f, 1f);
	private UIPlayTween bgtween;
	private UIPlayTween goaltween;
	private UIPlayTween goal2tween;

	/// <summary>
	/// Wires the skip button and the three event handlers. All three tweens are set to reset on
	/// play, so every goal replays them from their first frame; the two goal panels start hidden.
	/// </summary>
	public UIGoal(MatchUINode node, BaseUI matchui) {
		this.node = node;
		this.mainui = matchui;

		node.m_Button_SkipGoal.gameObject.SetActive (false);
		node.m_Button_SkipGoal.onClick = OnGoalSkip;

		goaltween = node.GameObj_Goal.GetComponent<UIPlayTween> ();
		goaltween.resetIfDisabled = true;
		goaltween.resetOnPlay = true;
		goaltween.gameObject.SetActive (false);

		goal2tween = node.GameObj_Goal2.GetComponent<UIPlayTween> ();
		goal2tween.resetIfDisabled = true;
		goal2tween.resetOnPlay = true;
		goal2tween.gameObject.SetActive (false);

		bgtween = node.Sprite_BlackBG.GetComponent<UIPlayTween> ();
		bgtween.resetOnPlay = true;
		bgtween.resetIfDisabled = true;

		Singleton<MatchEventDispatcher>.Instance.AttachEvent (MatchEventKey.Goal, OnGoal);
		Singleton<MatchEventDispatcher>.Instance.AttachEvent (MatchEventKey.Replay_Finish, OnReplayFinish);
		Singleton<MatchEventDispatcher>.Instance.AttachEvent (MatchEventKey.Cut_Finish, OnGoalFinish);
	}

	/// <summary>
	/// Refreshes the score label from MatchData and hides both goal panels without raising any
	/// event.
	/// </summary>
	public void Reset() {
		node.Label_Score.text = Singleton<MatchData>.Instance.SelfTeam.goal + " : " + Singleton<MatchData>.Instance.OpponentTeam.goal;
		goaltween.gameObject.SetActive (false);
		goal2tween.gameObject.SetActive (false);
	}

	/// <summary>
	/// Ends the goal display at once. _showgoal_end stops the running coroutine, so its remaining
	/// waits and the sound are skipped.
	/// </summary>
	private void OnGoalSkip(BaseUIButton btn) {
		_showgoal_end ();
	}

	/// <summary>
	/// val0 is the scorer index given to MatchPlayerManager.GetPlayer, and val1 is the scoring
	/// team's ID, which UpdateContent later compares with SelfTeam.TeamID.
	/// </summary>
	private void OnGoal(MatchEventData data) {
		Debuger.Log ("goal:" + data.val0);
		goalPlayer = TsiU.TSingleton<MatchPlayerManager>.Instance.GetPlayer (data.val0);
		goalteam = data.val1;
		Play ();
	}

	private void Play() {
		Singleton<UIManager>.Instance.GetMain<UIMatch> ().HideOther ();
		UpdateContent ();

		// The background stays hidden through the goal panels and is shown again only when
		// Replay_Finish arrives.
		bgtween.gameObject.SetActive (false);
		// The enumerator is stored before it is started, so _showgoal_end can stop this exact run.
		goalcoroutine = _showgoal ();
		mainui.StartCoroutine(goalcoroutine);
	}


	private IEnumerator goalcoroutine;

	/// <summary>
	/// The first panel shows for 2.5 s, then the second panel; the sound plays at 3.5 s and the
	/// sequence ends at 5.0 s in total.
	/// </summary>
	private IEnumerator _showgoal(){
		goaltween.gameObject.SetActive (true);
		goaltween.Play (true);
		yield return new WaitForSeconds (2.5f);
		goaltween.gameObject.SetActive (false);
		goal2tween.gameObject.SetActive (true);
		goal2tween.Play (true);
		yield return new WaitForSeconds (1.0f);
		AudioManager.Instance.PlaySoundOnce ("ui_goal2", 1);
		yield return new WaitForSeconds (1.5f);
		_showgoal_end ();
	}

	/// <summary>
	/// Runs both from the skip button and as the coroutine's last step. Clearing the field makes a
	/// later call skip StopCoroutine, but every call hides the panels and raises Goal_UI_Finish.
	/// </summary>
	private void _showgoal_end(){
		if(goalcoroutine != null)
			mainui.StopCoroutine (goalcoroutine);
		goalcoroutine = null;
		goaltween.gameObject.SetActive (false);
		goal2tween.gameObject.SetActive (false);
		Singleton<MatchEventDispatcher>.Instance.TrigerEvent (MatchEventKey.Goal_UI_Finish, null);
	}

	private void OnReplayFinish(MatchEventData data) {
		GoMatchReady();
	}

	/// <summary>
	/// The kickoff coroutine is started first and Camera_KickOff is raised straight away, so the
	/// camera moves during the 0.5 s before the restart text appears.
	/// </summary>
	private void OnGoalFinish(MatchEventData data) {
		GoMatchOK ();
		Singleton<MatchEventDispatcher>.Instance.TrigerEvent (MatchEventKey.Camera_KickOff, null);
	}

	private void GoMatchReady() {
		bgtween.gameObject.SetActive (true);
		bgtween.Play (true);
	}

	/// <summary>
	/// When the main UI object is inactive, the enumerator is created but never started, so
	/// _KickOffAgain_end and its Camera_Dribble event do not follow from this call.
	/// </summary>
	private void GoMatchOK() {
		goalendcoroutine = _KickOffAgain();
		if (mainui != null && mainui.gameObject.activeSelf)
			mainui.StartCoroutine (goalendcoroutine);
	}

	private IEnumerator goalendcoroutine;
	private IEnumerator _KickOffAgain() {
		yield return new WaitForSeconds (0.5f);
		// In tutorial mode the other UI stays hidden and no restart text appears. The background
		// is still hidden, and Camera_Dribble still fires 2 s after the start.
		if (MatchData.CurrentMode != message.GameMode.Tutorial) {
			Singleton<UIManager>.Instance.GetMain<UIMatch> ().ShowOther ();
			PlayStartText ("重新开球");
		}
		bgtween.gameObject.SetActive (false);
		yield return new WaitForSeconds (1.5f);
		_KickOffAgain_end ();
	}

	/// <summary>
	/// Hides the restart text that PlayStartText showed, then hands control to the dribble camera.
	/// </summary>
	private void _KickOffAgain_end(){
		if(goalendcoroutine != null)
			mainui.StopCoroutine (goalendcoroutine);
		goalendcoroutine = null;
		node.Label_GameStart.gameObject.SetActive(false);
		goaltween.gameObject.SetActive (false);
		Singleton<MatchEventDispatcher>.Instance.TrigerEvent (MatchEventKey.Camera_Dribble, null);
	}

	/// <summary>
	/// Reads goalPlayer, so it must run after OnGoal has set it. The assist data comes from
	/// MatchData.lastgoal.
	/// </summary>
	private void UpdateContent() {
		message.m_cutscenes_toc toc = Singleton<MatchData>.Instance.lastgoal;
		node.Label_Score.text = Singleton<MatchData>.Instance.SelfTeam.goal + " : " + Singleton<MatchData>.Instance.OpponentTeam.goal;
		node.Label_GoalerPos0.text = UIUtil.GetPosName (goalPlayer.PlayerID);
		node.Sprite_GoalerPos0bg.spriteName = UIUtil.GetPosSprite (goalPlayer.PlayerID);
		node.Label_GoalerName0.text = goalPlayer.Name;

		node.Label_GoalerNumber0.text = Singleton<MatchData>.Instance.GetGoal (goalPlayer.PlayerID).ToString();
		node.Texture_GoalPlayer.mainTexture = UIUtil.GetIcon (goalPlayer.PlayerID);


		// A negative another_playerid means there is no second player. The S2 child under the
		// scorer texture is shown only when there is one.
		if (toc.another_playerid >= 0) {
			node.Label_GoalerPos1.text = UIUtil.GetPosName (toc.another_playerid);
			node.Sprite_GoalerPos1bg.spriteName = UIUtil.GetPosSprite (toc.another_playerid);
			string name = Singleton<MatchData>.Instance.GetPName (toc.another_playerid);
			node.Label_GoalerName1.text = name;

			node.Texture_GoalPlayer.transform.Find ("S2").gameObject.SetActive (true);
		} else {
			node.Texture_GoalPlayer.transform.Find ("S2").gameObject.SetActive (false);
		}

		// Each side gets three digit pairs: the plain score, the score before this goal (goal - 1)
		// and the score after it. Left calls pass the suffixed sprite first and right calls pass
		// it second, so a single digit always lands on the unsuffixed sprite.
		InitLabelNumber (node.Sprite_LeftScore_1, node.Sprite_LeftScore, Singleton<MatchData>.Instance.SelfTeam.goal);
		InitLabelNumber (node.Sprite_LeftScore0_1, node.Sprite_LeftScore0, Singleton<MatchData>.Instance.SelfTeam.goal - 1);
		InitLabelNumber (node.Sprite_LeftScore1_1, node.Sprite_LeftScore1, Singleton<MatchData>.Instance.SelfTeam.goal);

		InitLabelNumber (node.Sprite_RightScore, node.Sprite_RightScore_1, Singleton<MatchData>.Instance.OpponentTeam.goal, false);
		InitLabelNumber (node.Sprite_RightScore0, node.Sprite_RightScore0_1, Singleton<MatchData>.Instance.OpponentTeam.goal - 1, false);
		InitLabelNumber (node.Sprite_RightScore1, node.Sprite_RightScore1_1, Singleton<MatchData>.Instance.OpponentTeam.goal, false);

		bool selfgoal = ((int)Singleton<MatchData>.Instance.SelfTeam.TeamID == goalteam);
		// The scoring side hides its plain score and keeps its before/after pair; the other side
		// hides its pair and keeps its plain score. ActiveObj only deactivates, so sprites hidden
		// after an earlier goal stay hidden here.
		ActiveObj (node.Sprite_LeftScore.gameObject, !selfgoal);
		ActiveObj (node.Sprite_LeftScore_1.gameObject, !selfgoal);

		ActiveObj (node.Sprite_LeftScore0.gameObject, selfgoal);
		ActiveObj (node.Sprite_LeftScore0_1.gameObject, selfgoal);
		ActiveObj (node.Sprite_LeftScore1.gameObject, selfgoal);
		ActiveObj (node.Sprite_LeftScore1_1.gameObject, selfgoal);

		ActiveObj (node.Sprite_RightScore.gameObject, selfgoal);
		ActiveObj (node.Sprite_RightScore_1.gameObject, selfgoal);

		ActiveObj (node.Sprite_RightScore0.gameObject, !selfgoal);
		ActiveObj (node.Sprite_RightScore0_1.gameObject, !selfgoal);
		ActiveObj (node.Sprite_RightScore1.gameObject, !selfgoal);
		ActiveObj (node.Sprite_RightScore1_1.gameObject, !selfgoal);

		// Sets the two team names from IsHome. In both branches the home label gets HIGH and the
		// away label gets GRAY.
		if (Singleton<MatchData>.Instance.IsHome) {
			node.Label_HomeTeamName.text = "主队";
			node.Label_AwayTeamName.text = "客队";
			node.Label_HomeTeamName.color = HIGH;
			node.Label_AwayTeamName.color = GRAY;
		} else {
			node.Label_HomeTeamName.text = "客队";
			node.Label_AwayTeamName.text = "主队";
			node.Label_HomeTeamName.color = HIGH;
			node.Label_AwayTeamName.color = GRAY;
		}
	}

	/// <summary>
	/// Draws num with sprites named "Num" plus a digit. With two digits, 12 gives lb0 "Num1" and
	/// lb1 "Num2", and both are shown. With one digit, left puts it on lb1 and hides lb0, and right
	/// puts it on lb0 and hides lb1; for example, 7 with left shows only lb1 as "Num7".
	/// </summary>
	private void InitLabelNumber(UISprite lb0, UISprite lb1, int num, bool left = true) {
		if (num > 9) {
			lb0.spriteName = "Num" + (num / 10).ToString ();
			lb1.spriteName = "Num" + (num % 10).ToString ();
			lb0.gameObject.SetActive (true);
			lb1.gameObject.SetActive (true);
		} else  {
			if (left) {
				lb1.spriteName = "Num" + num.ToString ();
				lb0.spriteName = "Num0";
				lb1.gameObject.SetActive (true);
				lb0.gameObject.SetActive (false);
			} else {
				lb1.spriteName = "Num0";
				lb0.spriteName = "Num" + num.ToString ();
				lb0.gameObject.SetActive (true);
				lb1.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// An object that is already inactive is left as it is, so this call can hide an active object
	/// but never show a hidden one.
	/// </summary>
	private void ActiveObj(GameObject obj, bool active) {
		if (!obj.activeSelf)
			return;
		obj.SetActive (active);
	}

	private void PlayStartText(string text) {
		node.Label_GameStart.text = text;
		node.Label_GameStart.gameObject.SetActive(true);
		// resetOnPlay restarts the label's tween from its first frame each time the text is shown.
		node.Label_GameStart.GetComponent<UIPlayTween> ().resetOnPlay = true;
		node.Label_GameStart.GetComponent<UIPlayTween> ().Play (true);
	}
}
