/*
 * Binds the match-end panel's widgets to typed public fields and registers its one button, so
 * other code reaches labels, sprites, the EXP slider and the OK button through fields and does not
 * search the hierarchy. InitListen must be called with the panel's root transform. It reads the
 * UIRefrence component on that root and fetches each widget by a string key that repeats the field
 * name. It then passes the button object and its event id to the inherited RegButton. Until that
 * call every field is null.
 */
using UnityEngine;

public class MatchEndUINode : BaseNodeMap
{
	/// <summary>
	/// Event id passed to RegButton along with the button object. It is the lookup key Button_EndOK
	/// with the panel prefix MatchEnd_ added, so it differs from ids on other panels such as
	/// MessageBox_Button_Cancel.
	/// </summary>
	public const string Button_EndOK = "MatchEnd_Button_EndOK";

	/// <summary>
	/// Reference table read from the root in InitListen. RegButtonEvent reads it as well, so it
	/// must be assigned before buttons are registered.
	/// </summary>
	private  UIRefrence m_UIRefrence;
	public UIGrid Grid_Grid;	//Grid_Grid
	public GameObject GameObj_MatchEnd;	//GameObj_MatchEnd
	public UILabel Label_GameEnd;	//Label_GameEnd
	public GameObject GameObj_Data;	//GameObj_Data
	public GameObject GameObj_Score;	//GameObj_Score
	public UISprite Sprite_Score11;	//Sprite_Score11
	public UISprite Sprite_Score12;	//Sprite_Score12
	public UISprite Sprite_Score21;	//Sprite_Score21
	public UISprite Sprite_Score22;	//Sprite_Score22
	public UILabel Label_Zhu;	//Label_Zhu
	public UILabel Label_Ke;	//Label_Ke
	public UISprite Sprite_Win;	//Sprite_Win
	public GameObject GameObj_MatchData;	//GameObj_MatchData
	public UILabel Label_SheMen1;	//Label_SheMen1
	public UILabel Label_SheMen2;	//Label_SheMen2
	public UILabel Label_ChuanQiu1;	//Label_ChuanQiu1
	public UILabel Label_ChuanQiu2;	//Label_ChuanQiu2
	public UILabel Label_KongQiu1;	//Label_KongQiu1
	public UILabel Label_KongQiu2;	//Label_KongQiu2
	public UILabel Label_LanJie1;	//Label_LanJie1
	public UILabel Label_LanJie2;	//Label_LanJie2
	public UILabel Label_QiangDuan1;	//Label_QiangDuan1
	public UILabel Label_QiangDuan2;	//Label_QiangDuan2
	public GameObject GameObj_PlayerData;	//GameObj_PlayerData
	public GameObject GameObj_EXP;	//GameObj_EXP
	public UISprite Sprite_EXPPositionbg;	//Sprite_EXPPositionbg
	public UILabel Label_EXPPosition;	//Label_EXPPosition
	public UILabel Label_EXPName;	//Label_EXPName
	public UITexture Texture_PlayerIcon;	//Texture_PlayerIcon
	public UISlider Slider_EXP;	//Slider_EXP
	public UILabel Label_EXPLevel;	//Label_EXPLevel
	public UILabel Label_EXPAdd;	//Label_EXPAdd
	public GiantUIButton m_Button_EndOK;	// 点击对局结束后的OK
	/// <summary>
	/// Does no work, so every field stays null until InitListen runs.
	/// </summary>
	public MatchEndUINode()
	{
	}
	
	/// <summary>
	/// Precondition: the root carries a UIRefrence component, because GetComponent returns null
	/// otherwise and the first lookup would then throw. Registration sits outside the null check,
	/// so with a null root it still reads m_UIRefrence as an earlier call left it.
	/// </summary>
	public void InitListen(Transform rootTrans)
	{
		if (rootTrans != null)
		{
			m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
			// Each key repeats the field name. What must match an entry in the UIRefrence is the
			// string, not the field, so renaming a field alone leaves the lookup intact.
			this.Grid_Grid = m_UIRefrence.GetRefrence<UIGrid>("Grid_Grid");
			this.GameObj_MatchEnd = m_UIRefrence.GetRefrence<GameObject>("GameObj_MatchEnd");
			this.Label_GameEnd = m_UIRefrence.GetRefrence<UILabel>("Label_GameEnd");
			this.GameObj_Data = m_UIRefrence.GetRefrence<GameObject>("GameObj_Data");
			this.GameObj_Score = m_UIRefrence.GetRefrence<GameObject>("GameObj_Score");
			// The four score sprites are keyed by two digits, 11, 12, 21 and 22, and each is a
			// separate entry.
			this.Sprite_Score11 = m_UIRefrence.GetRefrence<UISprite>("Sprite_Score11");
			this.Sprite_Score12 = m_UIRefrence.GetRefrence<UISprite>("Sprite_Score12");
			this.Sprite_Score21 = m_UIRefrence.GetRefrence<UISprite>("Sprite_Score21");
			this.Sprite_Score22 = m_UIRefrence.GetRefrence<UISprite>("Sprite_Score22");
			this.Label_Zhu = m_UIRefrence.GetRefrence<UILabel>("Label_Zhu");
			this.Label_Ke = m_UIRefrence.GetRefrence<UILabel>("Label_Ke");
			this.Sprite_Win = m_UIRefrence.GetRefrence<UISprite>("Sprite_Win");
			this.GameObj_MatchData = m_UIRefrence.GetRefrence<GameObject>("GameObj_MatchData");
			// Match statistics come in pairs with suffix 1 and 2, each its own key.
			this.Label_SheMen1 = m_UIRefrence.GetRefrence<UILabel>("Label_SheMen1");
			this.Label_SheMen2 = m_UIRefrence.GetRefrence<UILabel>("Label_SheMen2");
			this.Label_ChuanQiu1 = m_UIRefrence.GetRefrence<UILabel>("Label_ChuanQiu1");
			this.Label_ChuanQiu2 = m_UIRefrence.GetRefrence<UILabel>("Label_ChuanQiu2");
			this.Label_KongQiu1 = m_UIRefrence.GetRefrence<UILabel>("Label_KongQiu1");
			this.Label_KongQiu2 = m_UIRefrence.GetRefrence<UILabel>("Label_KongQiu2");
			this.Label_LanJie1 = m_UIRefrence.GetRefrence<UILabel>("Label_LanJie1");
			this.Label_LanJie2 = m_UIRefrence.GetRefrence<UILabel>("Label_LanJie2");
			this.Label_QiangDuan1 = m_UIRefrence.GetRefrence<UILabel>("Label_QiangDuan1");
			this.Label_QiangDuan2 = m_UIRefrence.GetRefrence<UILabel>("Label_QiangDuan2");
			this.GameObj_PlayerData = m_UIRefrence.GetRefrence<GameObject>("GameObj_PlayerData");
			this.GameObj_EXP = m_UIRefrence.GetRefrence<GameObject>("GameObj_EXP");
			this.Sprite_EXPPositionbg = m_UIRefrence.GetRefrence<UISprite>("Sprite_EXPPositionbg");
			this.Label_EXPPosition = m_UIRefrence.GetRefrence<UILabel>("Label_EXPPosition");
			this.Label_EXPName = m_UIRefrence.GetRefrence<UILabel>("Label_EXPName");
			this.Texture_PlayerIcon = m_UIRefrence.GetRefrence<UITexture>("Texture_PlayerIcon");
			this.Slider_EXP = m_UIRefrence.GetRefrence<UISlider>("Slider_EXP");
			this.Label_EXPLevel = m_UIRefrence.GetRefrence<UILabel>("Label_EXPLevel");
			this.Label_EXPAdd = m_UIRefrence.GetRefrence<UILabel>("Label_EXPAdd");

		}
		// Runs after the lookups, so m_UIRefrence already holds this root's table when
		// RegButtonEvent reads it.
		RegButtonEvent();
	}
	
	private void RegButtonEvent()
	{
		// The object is found under the bare key Button_EndOK, and RegButton receives the prefixed
		// constant. The GiantUIButton it returns is kept in m_Button_EndOK.
		m_Button_EndOK = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_EndOK"), Button_EndOK);
	}
}
