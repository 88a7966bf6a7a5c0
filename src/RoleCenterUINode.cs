/*
 * Binds the role center screen. InitListen stores the root and reads its UIRefrence, then binds
 * the embedded skill slot through its own RoleCenterSkillItemUINode. After that it fetches the
 * profile labels, experience slider, skill detail widgets, page markers, and the role and map
 * transforms by their field names. RegButtonEvent then registers five buttons, each under a
 * RoleCenter_ id. All widget fields stay null until InitListen receives a non-null root.
 */
using UnityEngine;

public class RoleCenterUINode : BaseNodeMap 
{
		//Button_RoleAttr
		public const string Button_RoleAttr = "RoleCenter_Button_RoleAttr";
		//Button_Record
		public const string Button_Record = "RoleCenter_Button_Record";
		//Button_LeftArrow
		public const string Button_LeftArrow = "RoleCenter_Button_LeftArrow";
		//Button_RightArrow
		public const string Button_RightArrow = "RoleCenter_Button_RightArrow";
		//Button_Back
		public const string Button_Back = "RoleCenter_Button_Back";




		/*请求控件引用*/
		UIRefrence m_UIRefrence;
		private Transform rootTrans;
		/// <summary>
		/// The skill slot GameObject whose transform Item_RoleCenterSkillItem is bound to.
		/// </summary>
		public GameObject Obj_Item_RoleCenterSkillItem;

		/// <summary>
		/// This node is constructed with the screen so InitListen can bind it at once. The slot's
		/// click id, RoleCenter_Button_OnClick, shares this screen's prefix.
		/// </summary>
		public RoleCenterSkillItemUINode Item_RoleCenterSkillItem=new RoleCenterSkillItemUINode();
		public UIGrid Grid_SkillItemRoot;
		public UILabel Label_Name;
		public UILabel Label_Sex;
		public UILabel Label_Lv;
		public UILabel Label_EXP;
		public UILabel Label_Height;
		public UILabel Label_StengthDegree;
		public UILabel Label_GoodAt;
		public UISprite Sprite_Pos;
		public UISlider Slider_Exp;
		public UITexture Texture_SkillBrief;
		public UILabel Label_SkillName;
		public UILabel Label_SkillDescript;
		public GiantUIButton m_Button_RoleAttr;
		public GiantUIButton m_Button_Record;
		public GiantUIButton m_Button_LeftArrow;
		public GiantUIButton m_Button_RightArrow;
		public GameObject GameObj_Dark_0;
		public GameObject GameObj_Dark_1;
		public GameObject GameObj_Dark_2;
		public GameObject GameObj_HighLight;
		public GiantUIButton m_Button_Back;
		public Transform Trans_Role;
		public Transform Trans_MapRoot;




		/// <summary>
		/// Exposes the root kept by InitListen. The private setter does nothing, so only InitListen
		/// changes the value.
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
				// Because the slot is bound first, its sprites and click button are registered
				// before this screen's own buttons.
				Item_RoleCenterSkillItem.InitListen(m_UIRefrence.GetRefrence<GameObject>("Item_RoleCenterSkillItem").transform);
				Obj_Item_RoleCenterSkillItem = m_UIRefrence.GetRefrence<GameObject>("Item_RoleCenterSkillItem");
				Grid_SkillItemRoot = m_UIRefrence.GetRefrence<UIGrid>("Grid_SkillItemRoot");
				Label_Name = m_UIRefrence.GetRefrence<UILabel>("Label_Name");
				Label_Sex = m_UIRefrence.GetRefrence<UILabel>("Label_Sex");
				Label_Lv = m_UIRefrence.GetRefrence<UILabel>("Label_Lv");
				Label_EXP = m_UIRefrence.GetRefrence<UILabel>("Label_EXP");
				Label_Height = m_UIRefrence.GetRefrence<UILabel>("Label_Height");
				Label_StengthDegree = m_UIRefrence.GetRefrence<UILabel>("Label_StengthDegree");
				Label_GoodAt = m_UIRefrence.GetRefrence<UILabel>("Label_GoodAt");
				Sprite_Pos = m_UIRefrence.GetRefrence<UISprite>("Sprite_Pos");
				Slider_Exp = m_UIRefrence.GetRefrence<UISlider>("Slider_Exp");
				Texture_SkillBrief = m_UIRefrence.GetRefrence<UITexture>("Texture_SkillBrief");
				Label_SkillName = m_UIRefrence.GetRefrence<UILabel>("Label_SkillName");
				Label_SkillDescript = m_UIRefrence.GetRefrence<UILabel>("Label_SkillDescript");
				GameObj_Dark_0 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Dark_0");
				GameObj_Dark_1 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Dark_1");
				GameObj_Dark_2 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Dark_2");
				GameObj_HighLight = m_UIRefrence.GetRefrence<GameObject>("GameObj_HighLight");
				Trans_Role = m_UIRefrence.GetRefrence<Transform>("Trans_Role");
				Trans_MapRoot = m_UIRefrence.GetRefrence<Transform>("Trans_MapRoot");
			}
			// This call must follow the lookups because it reads m_UIRefrence. With a null root it
			// uses whatever reference an earlier call left there.
			RegButtonEvent ();
		}




		/// <summary>
		/// 注册控件
		/// </summary>
		void RegButtonEvent()
		{
			// Each button is found by its plain name in the UIRefrence but registered under the
			// prefixed constant. For example, the key Button_Back is registered with the id
			// RoleCenter_Button_Back.
			m_Button_RoleAttr = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_RoleAttr"),Button_RoleAttr);
			m_Button_Record = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Record"),Button_Record);
			m_Button_LeftArrow = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_LeftArrow"),Button_LeftArrow);
			m_Button_RightArrow = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_RightArrow"),Button_RightArrow);
			m_Button_Back = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Back"),Button_Back);
		}
}
