/*
 * Holds only the root and UIRefrence of one role icon. InitListen stores both, and RegButtonEvent
 * is empty because the icon registers no buttons.
 */
using UnityEngine;

public class RoleChooseIconItemUINode : BaseNodeMap 
{
		/*请求控件引用*/
		UIRefrence m_UIRefrence;
		private Transform rootTrans;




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
