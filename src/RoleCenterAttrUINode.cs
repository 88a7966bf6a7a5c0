/*
 * Binds the role attribute panel's widgets. InitListen takes the panel's root transform, reads its
 * UIRefrence component, and pulls each label and slider out of it by a key equal to the field's
 * name. It then calls RegButtonEvent, which looks up the close button the same way and passes it
 * to the inherited RegButton with the Button_Close id. InitListen must run before any field is
 * read, since every widget field is null until then.
 */
using UnityEngine;

public class RoleCenterAttrUINode : BaseNodeMap 
{
		//Button_Close
		public const string Button_Close = "RoleCenterAttr_Button_Close";




		/*请求控件引用*/
		UIRefrence m_UIRefrence;




		/// <summary>
		/// Each statistic is shown as a label and slider pair, filled by InitListen under keys that
		/// match the field names. Within a pair the declaration order varies, which does not matter
		/// because every lookup is by name.
		/// </summary>
		public UILabel Label_Speed;
		public UISlider Slider_Speed;
		public UILabel Label_Power;
		public UISlider Slider_Power;
		public UISlider Slider_Adjust;
		public UILabel Label_Adjust;
		public UILabel Label_Jump;
		public UISlider Slider_Jump;
		public UILabel Label_Endurance;
		public UISlider Slider_Endurance;
		public UILabel Label_Stare;
		public UISlider Slider_Stare;
		public UILabel Label_PassBall;
		public UISlider Slider_PassBall;
		public UILabel Label_ShootBall;
		public UISlider Slider_ShootBall;
		public UILabel Label_DragBall;
		public UISlider Slider_DragBall;
		public UISlider Slider_ShootPower;
		public UILabel Label_ShootPower;
		public UILabel Label_SpadeBall;
		public UISlider Slider_SpadeBall;
		public UILabel Label_DriverBall;
		public UISlider Slider_DriverBall;
		public UILabel Label_BlockBall;
		public UISlider Slider_BlockBall;
		public UILabel Label_DriverBallSpeed;
		public UISlider Slider_DriverBallSpeed;
		/// <summary>
		/// Holds the value RegButton returned for the close button, and stays null until
		/// RegButtonEvent has run.
		/// </summary>
		public GiantUIButton m_Button_Close;




		/// <summary>
		/// 初始化控件引用
		/// </summary>
		/// <param name="rootTrans">Root trans.</param>
		public void InitListen(Transform rootTrans)
		{
			// With a null root no widget is looked up and the fields keep whatever they held
			// before, but RegButtonEvent below is still called.
			if (rootTrans != null)
			{
				// This component is the one registry through which all later lookups pass,
				// including the button lookup in RegButtonEvent.
				m_UIRefrence = rootTrans.GetComponent<UIRefrence>();
				Label_Speed = m_UIRefrence.GetRefrence<UILabel>("Label_Speed");
				Slider_Speed = m_UIRefrence.GetRefrence<UISlider>("Slider_Speed");
				Label_Power = m_UIRefrence.GetRefrence<UILabel>("Label_Power");
				Slider_Power = m_UIRefrence.GetRefrence<UISlider>("Slider_Power");
				Slider_Adjust = m_UIRefrence.GetRefrence<UISlider>("Slider_Adjust");
				Label_Adjust = m_UIRefrence.GetRefrence<UILabel>("Label_Adjust");
				Label_Jump = m_UIRefrence.GetRefrence<UILabel>("Label_Jump");
				Slider_Jump = m_UIRefrence.GetRefrence<UISlider>("Slider_Jump");
				Label_Endurance = m_UIRefrence.GetRefrence<UILabel>("Label_Endurance");
				Slider_Endurance = m_UIRefrence.GetRefrence<UISlider>("Slider_Endurance");
				Label_Stare = m_UIRefrence.GetRefrence<UILabel>("Label_Stare");
				Slider_Stare = m_UIRefrence.GetRefrence<UISlider>("Slider_Stare");
				Label_PassBall = m_UIRefrence.GetRefrence<UILabel>("Label_PassBall");
				Slider_PassBall = m_UIRefrence.GetRefrence<UISlider>("Slider_PassBall");
				Label_ShootBall = m_UIRefrence.GetRefrence<UILabel>("Label_ShootBall");
				Slider_ShootBall = m_UIRefrence.GetRefrence<UISlider>("Slider_ShootBall");
				Label_DragBall = m_UIRefrence.GetRefrence<UILabel>("Label_DragBall");
				Slider_DragBall = m_UIRefrence.GetRefrence<UISlider>("Slider_DragBall");
				// Here the slider is fetched before its label, unlike most pairs, which is
				// harmless because each key is independent.
				Slider_ShootPower = m_UIRefrence.GetRefrence<UISlider>("Slider_ShootPower");
				Label_ShootPower = m_UIRefrence.GetRefrence<UILabel>("Label_ShootPower");
				Label_SpadeBall = m_UIRefrence.GetRefrence<UILabel>("Label_SpadeBall");
				Slider_SpadeBall = m_UIRefrence.GetRefrence<UISlider>("Slider_SpadeBall");
				Label_DriverBall = m_UIRefrence.GetRefrence<UILabel>("Label_DriverBall");
				Slider_DriverBall = m_UIRefrence.GetRefrence<UISlider>("Slider_DriverBall");
				Label_BlockBall = m_UIRefrence.GetRefrence<UILabel>("Label_BlockBall");
				Slider_BlockBall = m_UIRefrence.GetRefrence<UISlider>("Slider_BlockBall");
				Label_DriverBallSpeed = m_UIRefrence.GetRefrence<UILabel>("Label_DriverBallSpeed");
				Slider_DriverBallSpeed = m_UIRefrence.GetRefrence<UISlider>("Slider_DriverBallSpeed");
			}
			// This call comes after the lookups because it reads m_UIRefrence, which only the
			// block above assigns.
			RegButtonEvent ();
		}




		/// <summary>
		/// 注册控件
		/// </summary>
		void RegButtonEvent()
		{
			// RegButton receives both the GameObject found under the plain key Button_Close and
			// the screen-prefixed id RoleCenterAttr_Button_Close, and its result is kept in
			// m_Button_Close.
			m_Button_Close = RegButton(m_UIRefrence.GetRefrence<GameObject>("Button_Close"),Button_Close);
		}
}
