/*
 * Binds the loading panel's version label, loading label and loading sprite from the root's
 * UIRefrence. With no buttons on this panel, RegButtonEvent is empty and InitListen performs only
 * these three lookups.
 */
using UnityEngine;

public class MsgUINode : BaseNodeMap
{

	private  UIRefrence m_UIRefrence;
	public UILabel Label_ClientVersionTxt;	//Label_ClientVersionTxt
	public UILabel Label_Loading;	//Label_Loading
	public UISprite Sprite_LoadingAnim;	//Sprite_LoadingAnim
	public MsgUINode()
	{
	}
	
	public void InitListen(Transform rootTrans)
	{
		if (rootTrans != null)
		{
			m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
			this.Label_ClientVersionTxt = m_UIRefrence.GetRefrence<UILabel>("Label_ClientVersionTxt");
			this.Label_Loading = m_UIRefrence.GetRefrence<UILabel>("Label_Loading");
			this.Sprite_LoadingAnim = m_UIRefrence.GetRefrence<UISprite>("Sprite_LoadingAnim");

		}
		RegButtonEvent();
	}
	
	private void RegButtonEvent()
	{
	}
}
