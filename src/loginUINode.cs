/*
 * Binds the login screen. InitListen reads the UIRefrence on the root and fetches the user name
 * input and the server, version and UID labels. RegButtonEvent then looks up five buttons by plain
 * name and registers each with RegButton under its login_ id. Fields stay null until InitListen
 * gets a non-null root.
 */
using UnityEngine;

public class loginUINode : BaseNodeMap 
{
		//Button_MyCenter
		public const string Button_MyCenter = "login_Button_MyCenter";
		//Button_StartGame
		public const string Button_StartGame = "login_Button_StartGame";
		//Button_RandomName
		public const string Button_RandomName = "login_Button_RandomName";
		//Button_ServerList
		public const string Button_ServerList = "login_Button_ServerList";
		//Button_SwitchUser
		public const string Button_SwitchUser = "login_Button_SwitchUser";




		/*请求控件引用*/
		UIRefrence m_UIRefrence;
		public GiantUIButton m_Button_MyCenter;
		public GiantUIButton m_Button_StartGame;
		public GiantUIButton m_Button_RandomName;
		/// <summary>
		/// InitListen fills these widgets, which are interleaved with the button fields that
		/// RegButtonEvent fills; declaration order affects neither.
		/// </summary>
		public UIInput Input_UserName;
		public GiantUIButton m_Button_ServerList;
		public UILabel Label_ServerName;
		public UILabel Label_ClientVersionTxt;
		public UILabel Label_UID;
		public GiantUIButton m_Button_SwitchUser;




		/// <summary>
		/// 初始化控件引用
		/// </summary>
		/// <param name="rootTrans">Root trans.</param>
		public void InitListen(Transform rootTrans)
		{
			if (rootTrans != null)
			{
				m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
				Input_UserName = m_UIRefrence.GetRefrence<UIInput>("Input_UserName");
				Label_ServerName = m_UIRefrence.GetRefrence<UILabel>("Label_ServerName");
				Label_ClientVersionTxt = m_UIRefrence.GetRefrence<UILabel>("Label_ClientVersionTxt");
				Label_UID = m_UIRefrence.GetRefrence<UILabel>("Label_UID");
			}
			// This call comes after the lookups because the button lookups read the m_UIRefrence
			// assigned above.
			RegButtonEvent ();
		}




		/// <summary>
		/// 注册控件
		/// </summary>
		void RegButtonEvent()
		{
			// Keys match the names in the UIRefrence, while ids are the login_ constants; for
			// example, Button_StartGame is registered as login_Button_StartGame.
			m_Button_MyCenter = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_MyCenter"),Button_MyCenter);
			m_Button_StartGame = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_StartGame"),Button_StartGame);
			m_Button_RandomName = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_RandomName"),Button_RandomName);
			m_Button_ServerList = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_ServerList"),Button_ServerList);
			m_Button_SwitchUser = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_SwitchUser"),Button_SwitchUser);
		}
}
