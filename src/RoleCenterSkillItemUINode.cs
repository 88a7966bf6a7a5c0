/*
 * Binds one skill slot. InitListen keeps the root transform, reads its UIRefrence and fetches the
 * skill icon and the Sprite_OnDoom sprite. RegButtonEvent then registers the slot's click button
 * under RoleCenter_Button_OnClick.
 */
using UnityEngine;

public class RoleCenterSkillItemUINode : BaseNodeMap 
{
		//Button_OnClick
		public const string Button_OnClick = "RoleCenter_Button_OnClick";




		/*请求控件引用*/
		UIRefrence m_UIRefrence;
		private Transform rootTrans;
		public GiantUIButton m_Button_OnClick;
		public UISprite Sprite_SkillIcon;
		public UISprite Sprite_OnDoom;




		/// <summary>
		/// A read-only view of the root set by InitListen. The private setter is empty, so the
		/// value stays null until a non-null root is passed.
		/// </summary>
		public Transform RootTrans
		{
			get
			{
				return rootTrans;
			}
			private set
			{
			}
		}




		/// <summary>
		/// 初始化控件引用
		/// </summary>
		/// <param name="rootTrans">Root trans.</param>
		public void InitListen(Transform rootTrans)
		{
			if (rootTrans != null)
			{
				this.rootTrans = rootTrans;
				m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
				Sprite_SkillIcon = m_UIRefrence.GetRefrence<UISprite>("Sprite_SkillIcon");
				Sprite_OnDoom = m_UIRefrence.GetRefrence<UISprite>("Sprite_OnDoom");
			}
			RegButtonEvent ();
		}




		/// <summary>
		/// 注册控件
		/// </summary>
		void RegButtonEvent()
		{
			m_Button_OnClick = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_OnClick"),Button_OnClick);
		}
}
