/*
 * Binds the role choice screen. InitListen stores the root, reads its UIRefrence, and binds three
 * role icon nodes and one skill entry node through their own InitListen. It then fetches the page
 * markers, roots, board labels, continue panel, and the loading label and sprite. After those
 * lookups, RegButtonEvent registers six buttons, all under RoleChoose_ ids. The child nodes are
 * created with this object, but their fields fill only when this InitListen runs with a non-null
 * root.
 */
using UnityEngine;

public class RoleChooseUINode : BaseNodeMap 
{
		//Button_LeftArrow
		public const string Button_LeftArrow = "RoleChoose_Button_LeftArrow";
		//Button_RightArrow
		public const string Button_RightArrow = "RoleChoose_Button_RightArrow";
		//Button_Close
		public const string Button_Close = "RoleChoose_Button_Close";
		//Button_EnterGame
		public const string Button_EnterGame = "RoleChoose_Button_EnterGame";
		//Button_ContioneGame
		public const string Button_ContioneGame = "RoleChoose_Button_ContioneGame";
		//Button_CloseContinueGame
		public const string Button_CloseContinueGame = "RoleChoose_Button_CloseContinueGame";




		/*请求控件引用*/
		UIRefrence m_UIRefrence;
		private Transform rootTrans;
		/// <summary>
		/// The GameObjects of the three icons and the skill entry, each the object whose transform
		/// was given to the node with the matching name.
		/// </summary>
		public GameObject Obj_Item_0_RoleChooseIconItem;
		public GameObject Obj_Item_1_RoleChooseIconItem;
		public GameObject Obj_Item_2_RoleChooseIconItem;
		public GameObject Obj_Item_RoleChooseSkillItem;
		public GiantUIButton m_Button_LeftArrow;
		public GiantUIButton m_Button_RightArrow;
		public GiantUIButton m_Button_Close;
		/// <summary>
		/// Page markers and highlight are fetched by name, and this class only stores them.
		/// </summary>
		public GameObject GameObj_Dark_0;
		public GameObject GameObj_Dark_1;
		public GameObject GameObj_Dark_2;
		public GameObject GameObj_HighLight;
		public Transform Trans_IconItemRoot;
		public GiantUIButton m_Button_EnterGame;
		public Transform Trans_SkillItem;
		public Transform Trans_Board;
		public UILabel Label_BoardTex;
		public UILabel Label_BoardTitle;
		/// <summary>
		/// The Contione spelling appears in this field, its lookup key, and the ContioneGame button
		/// id alike, so changing it in only one place breaks the match.
		/// </summary>
		public Transform Trans_Contione;
		public GiantUIButton m_Button_ContioneGame;
		public GiantUIButton m_Button_CloseContinueGame;
		public UILabel Label_Loading;
		public UISprite Sprite_LoadingAnim;

		/// <summary>
		/// These nodes are constructed up front so InitListen can call them without a null check.
		/// The three icon nodes register no buttons, while the skill entry registers
		/// RoleChoose_Button_Skill.
		/// </summary>
		public RoleChooseIconItemUINode Item_0_RoleChooseIconItem=new RoleChooseIconItemUINode();
		public RoleChooseIconItemUINode Item_1_RoleChooseIconItem=new RoleChooseIconItemUINode();
		public RoleChooseIconItemUINode Item_2_RoleChooseIconItem=new RoleChooseIconItemUINode();
		public RoleChooseSkillItemUINode Item_RoleChooseSkillItem=new RoleChooseSkillItemUINode();




		/// <summary>
		/// Returns the root saved by InitListen, or null before a non-null root is passed; the
		/// setter is empty.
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
				// The root is stored before any lookup, so RootTrans is already set even if a
				// later lookup throws.
				this.rootTrans = rootTrans;
				m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
				Item_0_RoleChooseIconItem.InitListen(m_UIRefrence.GetRefrence<GameObject>("Item_0_RoleChooseIconItem").transform);
				Obj_Item_0_RoleChooseIconItem = m_UIRefrence.GetRefrence<GameObject>("Item_0_RoleChooseIconItem");
				Item_1_RoleChooseIconItem.InitListen(m_UIRefrence.GetRefrence<GameObject>("Item_1_RoleChooseIconItem").transform);
				Obj_Item_1_RoleChooseIconItem = m_UIRefrence.GetRefrence<GameObject>("Item_1_RoleChooseIconItem");
				Item_2_RoleChooseIconItem.InitListen(m_UIRefrence.GetRefrence<GameObject>("Item_2_RoleChooseIconItem").transform);
				Obj_Item_2_RoleChooseIconItem = m_UIRefrence.GetRefrence<GameObject>("Item_2_RoleChooseIconItem");
				// Since the icons register nothing, the skill entry's RoleChoose_Button_Skill is
				// the first id passed to RegButton during this call, ahead of the six in
				// RegButtonEvent.
				Item_RoleChooseSkillItem.InitListen(m_UIRefrence.GetRefrence<GameObject>("Item_RoleChooseSkillItem").transform);
				Obj_Item_RoleChooseSkillItem = m_UIRefrence.GetRefrence<GameObject>("Item_RoleChooseSkillItem");
				GameObj_Dark_0 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Dark_0");
				GameObj_Dark_1 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Dark_1");
				GameObj_Dark_2 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Dark_2");
				GameObj_HighLight = m_UIRefrence.GetRefrence<GameObject>("GameObj_HighLight");
				Trans_IconItemRoot = m_UIRefrence.GetRefrence<Transform>("Trans_IconItemRoot");
				Trans_SkillItem = m_UIRefrence.GetRefrence<Transform>("Trans_SkillItem");
				Trans_Board = m_UIRefrence.GetRefrence<Transform>("Trans_Board");
				Label_BoardTex = m_UIRefrence.GetRefrence<UILabel>("Label_BoardTex");
				Label_BoardTitle = m_UIRefrence.GetRefrence<UILabel>("Label_BoardTitle");
				Trans_Contione = m_UIRefrence.GetRefrence<Transform>("Trans_Contione");
				Label_Loading = m_UIRefrence.GetRefrence<UILabel>("Label_Loading");
				Sprite_LoadingAnim = m_UIRefrence.GetRefrence<UISprite>("Sprite_LoadingAnim");
			}
			// This call runs after the lookups because it reads the m_UIRefrence assigned above.
			RegButtonEvent ();
		}




		/// <summary>
		/// 注册控件
		/// </summary>
		void RegButtonEvent()
		{
			// Each button is looked up by its plain key and registered with the prefixed constant
			// as its id. For example, Button_EnterGame is registered as
			// RoleChoose_Button_EnterGame.
			m_Button_LeftArrow = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_LeftArrow"),Button_LeftArrow);
			m_Button_RightArrow = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_RightArrow"),Button_RightArrow);
			m_Button_Close = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Close"),Button_Close);
			m_Button_EnterGame = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_EnterGame"),Button_EnterGame);
			m_Button_ContioneGame = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_ContioneGame"),Button_ContioneGame);
			m_Button_CloseContinueGame = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_CloseContinueGame"),Button_CloseContinueGame);
		}
}
