/*
 * Binds the match-record panel and its four record rows. InitListen reads the panel's UIRefrence
 * and hands each row GameObject's transform to the row node of the same name, so that node fills
 * its own labels. It stores the same GameObject in the matching Obj_ field, then fetches the
 * roots, dark markers and highlight. RegButtonEvent then registers the left, right and close
 * buttons under RoleCenterRecord_ ids. The row nodes exist from construction, but their labels are
 * filled only once this InitListen runs with a non-null root.
 */
using UnityEngine;

public class RoleCenterRecordUINode : BaseNodeMap 
{
		//Button_LeftArrow
		public const string Button_LeftArrow = "RoleCenterRecord_Button_LeftArrow";
		//Button_RightArrow
		public const string Button_RightArrow = "RoleCenterRecord_Button_RightArrow";
		//Button_Close
		public const string Button_Close = "RoleCenterRecord_Button_Close";




		/*请求控件引用*/
		UIRefrence m_UIRefrence;




		/// <summary>
		/// Row GameObjects, each the same object whose transform was passed to the node field with
		/// the matching name.
		/// </summary>
		public GameObject Obj_Item_RoleCenterRecordItem;
		public GameObject Obj_Item_0_RoleCenterRecordItem;
		public GameObject Obj_Item_1_RoleCenterRecordItem;
		public GameObject Obj_Item_2_RoleCenterRecordItem;

		/// <summary>
		/// These nodes are created together with the panel so InitListen can call into them
		/// directly. The unsuffixed item and items 0 to 2 are four separate rows bound the same
		/// way.
		/// </summary>
		public RoleCenterRecordItemUINode Item_RoleCenterRecordItem=new RoleCenterRecordItemUINode();
		public RoleCenterRecordItemUINode Item_0_RoleCenterRecordItem=new RoleCenterRecordItemUINode();
		public RoleCenterRecordItemUINode Item_1_RoleCenterRecordItem=new RoleCenterRecordItemUINode();
		public RoleCenterRecordItemUINode Item_2_RoleCenterRecordItem=new RoleCenterRecordItemUINode();
		public GiantUIButton m_Button_LeftArrow;
		public GiantUIButton m_Button_RightArrow;
		public GiantUIButton m_Button_Close;
		public Transform Trans_ItemRoot;
		public Transform Trans_Item;
		/// <summary>
		/// Three dark markers and one highlight are fetched by name alongside the rows; this class
		/// only stores them.
		/// </summary>
		public GameObject GameObj_Dark_0;
		public GameObject GameObj_Dark_1;
		public GameObject GameObj_Dark_2;
		public GameObject GameObj_HighLight;




		/// <summary>
		/// 初始化控件引用
		/// </summary>
		/// <param name="rootTrans">Root trans.</param>
		public void InitListen(Transform rootTrans)
		{
			if (rootTrans != null)
			{
				m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
				// The row is bound first, then the same key is looked up a second time to keep the
				// GameObject itself.
				Item_RoleCenterRecordItem.InitListen(m_UIRefrence.GetRefrence<GameObject>("Item_RoleCenterRecordItem").transform);
				Obj_Item_RoleCenterRecordItem = m_UIRefrence.GetRefrence<GameObject>("Item_RoleCenterRecordItem");
				Item_0_RoleCenterRecordItem.InitListen(m_UIRefrence.GetRefrence<GameObject>("Item_0_RoleCenterRecordItem").transform);
				Obj_Item_0_RoleCenterRecordItem = m_UIRefrence.GetRefrence<GameObject>("Item_0_RoleCenterRecordItem");
				Item_1_RoleCenterRecordItem.InitListen(m_UIRefrence.GetRefrence<GameObject>("Item_1_RoleCenterRecordItem").transform);
				Obj_Item_1_RoleCenterRecordItem = m_UIRefrence.GetRefrence<GameObject>("Item_1_RoleCenterRecordItem");
				Item_2_RoleCenterRecordItem.InitListen(m_UIRefrence.GetRefrence<GameObject>("Item_2_RoleCenterRecordItem").transform);
				Obj_Item_2_RoleCenterRecordItem = m_UIRefrence.GetRefrence<GameObject>("Item_2_RoleCenterRecordItem");
				Trans_ItemRoot = m_UIRefrence.GetRefrence<Transform>("Trans_ItemRoot");
				Trans_Item = m_UIRefrence.GetRefrence<Transform>("Trans_Item");
				GameObj_Dark_0 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Dark_0");
				GameObj_Dark_1 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Dark_1");
				GameObj_Dark_2 = m_UIRefrence.GetRefrence<GameObject>("GameObj_Dark_2");
				GameObj_HighLight = m_UIRefrence.GetRefrence<GameObject>("GameObj_HighLight");
			}
			// Buttons are registered only after the lookups, since this call reads the
			// m_UIRefrence assigned above.
			RegButtonEvent ();
		}




		/// <summary>
		/// 注册控件
		/// </summary>
		void RegButtonEvent()
		{
			// The ids carry the RoleCenterRecord_ prefix, which keeps them distinct from
			// like-named buttons on other screens such as RoleCenter_Button_LeftArrow.
			m_Button_LeftArrow = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_LeftArrow"),Button_LeftArrow);
			m_Button_RightArrow = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_RightArrow"),Button_RightArrow);
			m_Button_Close = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Close"),Button_Close);
		}
}
