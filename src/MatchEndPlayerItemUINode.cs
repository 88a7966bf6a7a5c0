/*
 * Reads ten named widgets of an end-of-match row from the UIRefrence on the root: seven labels,
 * the position background sprite, and the my and mvp marker objects. They go into public fields
 * that MatchEndPlayerItem then writes. The row has no buttons, so RegButtonEvent registers
 * nothing.
 */
using UnityEngine;

public class MatchEndPlayerItemUINode : BaseNodeMap
{
	public void InitListen(Transform rootTrans)
	{
		if (rootTrans != null)
		{
			// The prefab's UIRefrence must hold entries named exactly as the keys below.
			this.m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
			this.Label_Name = this.m_UIRefrence.GetRefrence<UILabel>("Label_Name");
			this.Label_JinQiu = this.m_UIRefrence.GetRefrence<UILabel>("Label_JinQiu");
			this.Label_ZhuGong = this.m_UIRefrence.GetRefrence<UILabel>("Label_ZhuGong");
			this.Label_LanJie = this.m_UIRefrence.GetRefrence<UILabel>("Label_LanJie");
			this.Label_QiangDuan = this.m_UIRefrence.GetRefrence<UILabel>("Label_QiangDuan");
			this.Label_PingFen = this.m_UIRefrence.GetRefrence<UILabel>("Label_PingFen");
			this.Label_Position = this.m_UIRefrence.GetRefrence<UILabel>("Label_Position");
			this.Sprite_Postionbg = this.m_UIRefrence.GetRefrence<UISprite>("Sprite_Postionbg");
			this.GameObj_my = this.m_UIRefrence.GetRefrence<GameObject>("GameObj_my");
			this.GameObj_mvp = this.m_UIRefrence.GetRefrence<GameObject>("GameObj_mvp");
		}
		// A null root leaves every widget field null.
		this.RegButtonEvent();
	}

	private void RegButtonEvent()
	{
	}

	private UIRefrence m_UIRefrence;

	public UILabel Label_Name;

	public UILabel Label_JinQiu;

	public UILabel Label_ZhuGong;

	public UILabel Label_LanJie;

	public UILabel Label_QiangDuan;

	public UILabel Label_PingFen;

	public UILabel Label_Position;

	public UISprite Sprite_Postionbg;

	public GameObject GameObj_my;

	public GameObject GameObj_mvp;
}
