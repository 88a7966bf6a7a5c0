/*
 * Shows a brief join or leave notice with the player's position when a NewPlayer event arrives,
 * then hides it after 1.5 s on a GameCenter coroutine.
 */
using UnityEngine;
using System.Collections;
using Game;

public class UIPlayerJoinTip {

	private MatchUINode node;

	public UIPlayerJoinTip(MatchUINode node) {
		this.node = node;

		node.GameObj_Tips.SetActive (false);

		Singleton<MatchEventDispatcher>.Instance.AttachEvent (MatchEventKey.NewPlayer, OnNewPlayer);
	}

	private void OnNewPlayer(MatchEventData data) {
		// A val0 of -1 means the player left. msg0 holds the name and val1 the position. In
		// tutorial mode the text is set but the tip stays hidden.
		if (data.val0 == -1)
			node.Label_MatchMsg.text = data.msg0 + "离开了队伍";
		else
			node.Label_MatchMsg.text = data.msg0 + "加入了队伍";
		
		int pos = data.val1;
		node.Label_Pos.text = UIUtil.GetPosName (pos);
		node.Sprite_PosBg.spriteName = UIUtil.GetPosSprite (pos);
		node.GameObj_Tips.SetActive (MatchData.CurrentMode != message.GameMode.Tutorial);

		GameCenter.instance.StartCoroutine (HideTip ());
	}

	private IEnumerator HideTip() {
		yield return new WaitForSeconds (1.5f);
		node.GameObj_Tips.SetActive (false);
	}
}
