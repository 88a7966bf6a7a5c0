/*
 * Binds the system notice widget. InitListen reads the UIRefrence on the given root and fetches
 * the notice object, its tween object and the notice label by name. RegButtonEvent is empty.
 */
using UnityEngine;

public class SystemNoticeUINode : BaseNodeMap 
{
		/*请求控件引用*/
		UIRefrence m_UIRefrence;




		public GameObject GameObj_Notice;
		public GameObject GameObj_NoticeTween;
		public UILabel Label_Notice;




		/// <summary>
		/// 初始化控件引用
		/// </summary>
		/// <param name="rootTrans">Root trans.</param>
		public void InitListen(Transform rootTrans)
		{
			// A null root leaves all three fields unchanged.
			if (rootTrans != null)
			{
				m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
				GameObj_Notice = m_UIRefrence.GetRefrence<GameObject>("GameObj_Notice");
				GameObj_NoticeTween = m_UIRefrence.GetRefrence<GameObject>("GameObj_NoticeTween");
				Label_Notice = m_UIRefrence.GetRefrence<UILabel>("Label_Notice");
			}
			RegButtonEvent ();
		}




		/// <summary>
		/// 注册控件
		/// </summary>
		void RegButtonEvent()
		{
		}
}
