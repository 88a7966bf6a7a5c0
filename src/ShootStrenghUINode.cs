/*
 * Binds the shot strength display. InitListen stores the root, reads its UIRefrence, and fetches
 * the strength slider, its colour sprite and two block transforms. There are no buttons to
 * register, so RegButtonEvent is empty.
 */
using UnityEngine;

public class ShootStrenghUINode : BaseNodeMap 
{
		/*请求控件引用*/
		UIRefrence m_UIRefrence;
		private Transform rootTrans;
		public UISlider Slider_Strength;
		public UISprite Sprite_StrengthColor;
		public Transform Trans_Block_1;
		public Transform Trans_Block_2;




		/// <summary>
		/// Returns the root saved by InitListen, or null before a non-null root is passed, since
		/// the private setter is empty.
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
				Slider_Strength = m_UIRefrence.GetRefrence<UISlider>("Slider_Strength");
				Sprite_StrengthColor = m_UIRefrence.GetRefrence<UISprite>("Sprite_StrengthColor");
				Trans_Block_1 = m_UIRefrence.GetRefrence<Transform>("Trans_Block_1");
				Trans_Block_2 = m_UIRefrence.GetRefrence<Transform>("Trans_Block_2");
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
