/*
 * Fills one row of the end-of-match statistics list from a m_player_statistic record. It builds a
 * fresh UI node over this transform, places and staggers the row's tweens by its index, tints it
 * by team and writes the stats. MatchData answers the team, self, name and MVP questions by
 * player_id.
 */
using message;
using UnityEngine;

public class MatchEndPlayerItem : MonoBehaviour
{
	public void ShowInfo(m_player_statistic item, int i)
	{
		this.ui = new MatchEndPlayerItemUINode();
		this.ui.InitListen(base.transform);
		// Rows stack 45 units apart going down. For i = 2 the row sits at y = -90, and its tween
		// slides it from x = 200 to x = 0.
		base.transform.localPosition = new Vector3(200f, i * -45, 0f);
		base.transform.GetComponent<TweenPosition>().from = new Vector3(200f, i * -45, 0f);
		base.transform.GetComponent<TweenPosition>().to = new Vector3(0f, i * -45, 0f);
		// Each row starts 0.2 s after the one before, and its fade starts 0.1 s after its slide.
		// Row 3 slides at 0.6 s and fades at 0.7 s.
		base.transform.GetComponent<TweenPosition>().delay = i * 0.2f;
		base.transform.GetComponent<TweenAlpha>().delay = 0.1f + i * 0.2f;
		if (Singleton<MatchData>.Instance.IsSelfTeam(item.player_id))
		{
			Color color = new Color32(242, byte.MaxValue, 153, byte.MaxValue);
			this.ui.Label_JinQiu.color = color;
			this.ui.Label_ZhuGong.color = color;
			this.ui.Label_LanJie.color = color;
			this.ui.Label_QiangDuan.color = color;
			this.ui.Label_PingFen.color = color;
			this.ui.Label_Name.color = color;
		}
		else
		{
			Color color = new Color32(153, 153, 153, byte.MaxValue);
			this.ui.Label_JinQiu.color = color;
			this.ui.Label_ZhuGong.color = color;
			this.ui.Label_LanJie.color = color;
			this.ui.Label_QiangDuan.color = color;
			this.ui.Label_PingFen.color = color;
			this.ui.Label_Name.color = color;
		}
		if (Singleton<MatchData>.Instance.IsSelf(item.player_id))
		{
			this.ui.GameObj_my.SetActive(true);
		}
		else
		{
			this.ui.GameObj_my.SetActive(false);
		}
		// Hidden first, so the MVP marker shows only when the mvpPlayerID check below matches.
		this.ui.GameObj_mvp.SetActive(false);
		this.ui.Label_Position.text = UIUtil.GetPosName(item.player_id);
		this.ui.Sprite_Postionbg.spriteName = UIUtil.GetPosSprite(item.player_id);
		this.ui.Label_Name.text = Singleton<MatchData>.Instance.GetPName(item.player_id);
		this.ui.Label_JinQiu.text = item.goals.ToString();
		this.ui.Label_ZhuGong.text = item.assists.ToString();
		this.ui.Label_LanJie.text = item.intercept.ToString();
		this.ui.Label_QiangDuan.text = item.steals.ToString();
		// scores arrives scaled by 100, so 876 is shown as 87.6.
		this.ui.Label_PingFen.text = (item.scores / 100f).ToString("F1");
		if (Singleton<MatchData>.Instance.mvpPlayerID == item.player_id)
		{
			this.ui.GameObj_mvp.SetActive(true);
		}
	}

	private MatchEndPlayerItemUINode ui;
}
