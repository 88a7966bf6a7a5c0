/*
 * Shows the replay overlay while a replay plays and lets the user skip it. The MatchReplayer
 * events open and close the overlay, and the skip button ends the replay early.
 */
using UnityEngine;
using Game;
using message;

//事件回顾UI，跳过功能
public class UIReplay
{
	private MatchUINode node;

	public UIReplay(MatchUINode node)
	{
		this.node = node;
		node.GameObj_Replay.SetActive(false);
		node.m_Button_SkipReplay.onClick = OnReplaySkip;
		MatchEventDispatcher.Instance.AttachEvent (MatchEventKey.Replay, OnReplay);
		MatchEventDispatcher.Instance.AttachEvent (MatchEventKey.Replay_Finish, OnReplayFinish);
	}

	private void OnReplaySkip (BaseUIButton btn)
	{
		//按下增加 按钮声音
		AudioManager.Instance.PlaySoundOnce ("ui_endok", 1f);
		// The skip button hides at once, but the overlay stays up until Replay_Finish arrives.
		MatchReplayer.Instance.Skip();
		this.node.m_Button_SkipReplay.gameObject.SetActive(false);
	}

	private void OnReplay(MatchEventData data)
	{
		// The skip button is shown again for each replay, because a skip hides it.
		this.node.GameObj_Replay.SetActive(true);
		this.node.m_Button_SkipReplay.gameObject.SetActive(true);
	}

	private void OnReplayFinish(MatchEventData data)
	{
		this.node.GameObj_Replay.SetActive(false);
	}
}
