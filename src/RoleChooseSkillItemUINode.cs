/*
 * Binds the skill entry of the role choice screen. InitListen stores the root, reads its
 * UIRefrence, and fetches the skill name label and icon. RegButtonEvent then registers the entry's
 * button under RoleChoose_Button_Skill.
 */
using UnityEngine;

public class RoleChooseSkillItemUINode : BaseNodeMap 
{
		//Button_Skill
		public const string Button_Skill = "RoleChoose_Button_Skill";




		/*请求控件引用*/
		UIRefrence m_UIRefrence;
		private Transform rootTrans;
		public GiantUIButton m_Button_Skill;
		public UILabel Label_SkillName;
		public UISprite Sprite_SkillIcon;




		/// <summary>
		/// Null until InitListen receives a non-null root, because the empty private setter never
		/// changes it.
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
				Label_SkillName = m_UIRefrence.GetRefrence<UILabel>("Label_SkillName");
				Sprite_SkillIcon = m_UIRefrence.GetRefrence<UISprite>("Sprite_SkillIcon");
			}
			RegButtonEvent ();
		}




		/// <summary>
		/// 注册控件
		/// </summary>
		void RegButtonEvent()
		{
			m_Button_Skill = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Skill"),Button_Skill);
		}
}
