/*
 * Finds the notice panel's text label through the UIRefrence component on the given root. It then
 * registers the close button with the base RegButton, under the key held in
 * Button_CloseNoticeButton.
 */
using UnityEngine;

public class GameNoticeUINode : BaseNodeMap
{
	public void InitListen(Transform rootTrans)
	{
		if (rootTrans != null)
		{
			this.m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
			this.Label_NoticeText = this.m_UIRefrence.GetRefrence<UILabel>("Label_NoticeText");
		}
		// This runs even when rootTrans is null, so the call needs m_UIRefrence to be set already.
		this.RegButtonEvent();
	}

	private void RegButtonEvent()
	{
		this.m_Button_CloseNoticeButton = base.RegButton(this.m_UIRefrence.GetRefrence<GameObject>("Button_CloseNoticeButton"), "GameNotice_Button_CloseNoticeButton", string.Empty);
	}

	public const string Button_CloseNoticeButton = "GameNotice_Button_CloseNoticeButton";

	private UIRefrence m_UIRefrence;

	public UILabel Label_NoticeText;

	public GiantUIButton m_Button_CloseNoticeButton;
}
