/*
 * Binds one record row. InitListen reads the UIRefrence on the row's root and fetches its ten
 * labels by their field names, then calls RegButtonEvent, which registers nothing because the row
 * has no buttons.
 */
using UnityEngine;

public class RoleCenterRecordItemUINode : BaseNodeMap 
{
		/*请求控件引用*/
		UIRefrence m_UIRefrence;




		public UILabel Label_Title;
		public UILabel Label_Num;
		public UILabel Label_Result;
		public UILabel Label_WinRat;
		public UILabel Label_PerScore;
		public UILabel Label_MvpTimes;
		public UILabel Label_GoalTimes;
		public UILabel Label_Assistant;
		public UILabel Label_Block;
		public UILabel Label_Break;




		/// <summary>
		/// 初始化控件引用
		/// </summary>
		/// <param name="rootTrans">Root trans.</param>
		public void InitListen(Transform rootTrans)
		{
			// A null root leaves all labels as they were. The empty RegButtonEvent call needs no
			// reference either way.
			if (rootTrans != null)
			{
				// Several rows use this class, so each instance keeps its own UIRefrence taken
				// from the transform it was given.
				m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
				Label_Title = m_UIRefrence.GetRefrence<UILabel>("Label_Title");
				Label_Num = m_UIRefrence.GetRefrence<UILabel>("Label_Num");
				Label_Result = m_UIRefrence.GetRefrence<UILabel>("Label_Result");
				Label_WinRat = m_UIRefrence.GetRefrence<UILabel>("Label_WinRat");
				Label_PerScore = m_UIRefrence.GetRefrence<UILabel>("Label_PerScore");
				Label_MvpTimes = m_UIRefrence.GetRefrence<UILabel>("Label_MvpTimes");
				Label_GoalTimes = m_UIRefrence.GetRefrence<UILabel>("Label_GoalTimes");
				Label_Assistant = m_UIRefrence.GetRefrence<UILabel>("Label_Assistant");
				Label_Block = m_UIRefrence.GetRefrence<UILabel>("Label_Block");
				Label_Break = m_UIRefrence.GetRefrence<UILabel>("Label_Break");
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
