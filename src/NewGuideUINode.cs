/*
 * Binds the tutorial panel's widgets, which fall into girl, board, gesture and instruction groups,
 * and registers three buttons under ids prefixed NewGuide_. InitListen reads the root's
 * UIRefrence, looks each widget up by its field name and then registers the buttons from the same
 * table. It must therefore be called with the root before any field is used.
 */
using UnityEngine;

public class NewGuideUINode : BaseNodeMap
{
	/// <summary>
	/// The ids keep the keys' spelling exactly, CloseGril and BoradMask, so handlers should compare
	/// against these constants rather than retyped strings.
	/// </summary>
	public const string Button_CloseGril = "NewGuide_Button_CloseGril";
	public const string Button_BoradMask = "NewGuide_Button_BoradMask";
	public const string Button_CloseInstruction = "NewGuide_Button_CloseInstruction";

	private  UIRefrence m_UIRefrence;
	public GameObject GameObj_Girl;	//GameObj_Girl
	public GameObject GameObj_Root;	//GameObj_Root
	public UILabel Label_GirlContent;	//Label_GirlContent
	public GiantUIButton m_Button_CloseGril;	// 新手引导礼物理解按钮 
	public GameObject GameObj_Board;	//GameObj_Board
	public GiantUIButton m_Button_BoradMask;	// 半透黑幕按钮
	public GameObject GameObj_BoardRoot;	//GameObj_BoardRoot
	public UILabel Label_BoardContent;	//Label_BoardContent
	public GameObject GameObj_SlideGesture;	//GameObj_SlideGesture
	/// <summary>
	/// Three numbered objects, each fetched under its own key.
	/// </summary>
	public GameObject GameObj_BtnSprite1;	//GameObj_BtnSprite1
	public GameObject GameObj_BtnSprite2;	//GameObj_BtnSprite2
	public GameObject GameObj_BtnSprite3;	//GameObj_BtnSprite3
	public GameObject GameObj_Instruction;	//GameObj_Instruction
	/// <summary>
	/// Filled by RegButtonEvent, not by the lookups in InitListen, like the other two button
	/// fields.
	/// </summary>
	public GiantUIButton m_Button_CloseInstruction;
	public GameObject GameObj_TutoriaTitle;	//GameObj_TutoriaTitle
	public UILabel Label_Title;	//Label_Title
	public NewGuideUINode()
	{
	}
	
	public void InitListen(Transform rootTrans)
	{
		if (rootTrans != null)
		{
			m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
			this.GameObj_Girl = m_UIRefrence.GetRefrence<GameObject>("GameObj_Girl");
			this.GameObj_Root = m_UIRefrence.GetRefrence<GameObject>("GameObj_Root");
			this.Label_GirlContent = m_UIRefrence.GetRefrence<UILabel>("Label_GirlContent");
			this.GameObj_Board = m_UIRefrence.GetRefrence<GameObject>("GameObj_Board");
			this.GameObj_BoardRoot = m_UIRefrence.GetRefrence<GameObject>("GameObj_BoardRoot");
			this.Label_BoardContent = m_UIRefrence.GetRefrence<UILabel>("Label_BoardContent");
			this.GameObj_SlideGesture = m_UIRefrence.GetRefrence<GameObject>("GameObj_SlideGesture");
			this.GameObj_BtnSprite1 = m_UIRefrence.GetRefrence<GameObject>("GameObj_BtnSprite1");
			this.GameObj_BtnSprite2 = m_UIRefrence.GetRefrence<GameObject>("GameObj_BtnSprite2");
			this.GameObj_BtnSprite3 = m_UIRefrence.GetRefrence<GameObject>("GameObj_BtnSprite3");
			this.GameObj_Instruction = m_UIRefrence.GetRefrence<GameObject>("GameObj_Instruction");
			this.GameObj_TutoriaTitle = m_UIRefrence.GetRefrence<GameObject>("GameObj_TutoriaTitle");
			this.Label_Title = m_UIRefrence.GetRefrence<UILabel>("Label_Title");

		}
		// Registration follows the lookups and reuses m_UIRefrence. With a null root it relies on
		// a table set by an earlier call.
		RegButtonEvent();
	}
	
	private void RegButtonEvent()
	{
		// The GameObject is found under the bare key, and the id passed alongside it is the
		// NewGuide_ constant.
		m_Button_CloseGril = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_CloseGril"), Button_CloseGril);
		m_Button_BoradMask = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_BoradMask"), Button_BoradMask);
		m_Button_CloseInstruction = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_CloseInstruction"), Button_CloseInstruction);
	}
}
