/*
 * Binds the message box's root object, title, content and button-colour labels, and registers its
 * cancel, confirm and continue buttons under ids prefixed MessageBox_. InitListen must run with
 * the box's root before any field is read. Registration follows the lookups and reads the same
 * UIRefrence.
 */
using UnityEngine;

public class MessageBoxUINode : BaseNodeMap
{
	public const string Button_Cancel = "MessageBox_Button_Cancel";
	public const string Button_SureButton = "MessageBox_Button_SureButton";
	public const string Button_Continue = "MessageBox_Button_Continue";

	private  UIRefrence m_UIRefrence;
	public GameObject GameObj_Root;	//GameObj_Root
	public UILabel Label_Title;	//Label_Title
	public UILabel Label_Content;	//Label_Content
	public GiantUIButton m_Button_Cancel;	// 取消按钮
	public UILabel Label_Color_Cancel;	//Label_Color_Cancel
	public GiantUIButton m_Button_SureButton;	// 确定按钮
	public UILabel Label_Color_Sure;	//Label_Color_Sure
	public GiantUIButton m_Button_Continue;	// 继续
	public UILabel Label_Color_Continue;	//Label_Color_Continue
	public MessageBoxUINode()
	{
	}
	
	public void InitListen(Transform rootTrans)
	{
		if (rootTrans != null)
		{
			m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
			this.GameObj_Root = m_UIRefrence.GetRefrence<GameObject>("GameObj_Root");
			this.Label_Title = m_UIRefrence.GetRefrence<UILabel>("Label_Title");
			this.Label_Content = m_UIRefrence.GetRefrence<UILabel>("Label_Content");
			// The Label_Color_ labels are looked up on their own keys, apart from the buttons.
			// Only the buttons pass through RegButton.
			this.Label_Color_Cancel = m_UIRefrence.GetRefrence<UILabel>("Label_Color_Cancel");
			this.Label_Color_Sure = m_UIRefrence.GetRefrence<UILabel>("Label_Color_Sure");
			this.Label_Color_Continue = m_UIRefrence.GetRefrence<UILabel>("Label_Color_Continue");

		}
		RegButtonEvent();
	}
	
	private void RegButtonEvent()
	{
		// Each object comes from the bare key, and each id comes from the prefixed constant.
		m_Button_Cancel = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Cancel"), Button_Cancel);
		m_Button_SureButton = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_SureButton"), Button_SureButton);
		m_Button_Continue = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Continue"), Button_Continue);
	}
}
