/*
 * A joystick whose background stays in place. A press farther than VoidRange from the background
 * shows the direction arrow. From then on the stick's localPosition, clamped to StickRange, drives
 * the virtual axes and turns the arrow. Release hides the arrow, recentres the stick and sends
 * zero. Awake hides the stick and arrow and registers the axes chosen by axesToUse, and Update
 * applies W/S/A/D while the mouse button is up.
 */
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public class NGUIJoystickFix : MonoBehaviour
	{
		private void Awake()
		{
			this.m_StartPos = base.transform.position;
			this.OriginPos = base.transform.position;
			this.Stick = base.transform.Find("StickFix");
			this.StickBG = base.transform.Find("JoyStickFixBg");
			this.StickArrow = base.transform.Find("JoyStickFixArrow");
			this.inputContainer = base.GetComponent<UIWidget>();
			this.inputContainer.alpha = 0.35f;
			this.Stick.gameObject.SetActive(false);
			this.StickArrow.gameObject.SetActive(false);
			this.CreateVirtualAxes();
		}

		private void Start()
		{
		}

		private void UpdateVirtualAxes(Vector3 value)
		{
			// The value is measured from local zero, so the stick's resting point must be its
			// parent's origin. A localPosition of (30, -40) gives horizontal 30 and vertical -40
			// when MovementRange is 1.
			Vector3 delta = Vector3.zero - value;
			delta.y = -delta.y;
			delta /= this.MovementRange;
			if (this.m_UseX)
			{
				this.m_HorizontalVirtualAxis.Update(-delta.x);
			}
			if (this.m_UseY)
			{
				this.m_VerticalVirtualAxis.Update(delta.y);
			}
			Vector3 from = new Vector3(value.x, value.y, 0f);
			// Vector3.Angle gives only 0 to 180 degrees, so the lower half is mirrored: (30, -40)
			// yields 53.13, which becomes 306.87. Subtracting 90 turns the arrow's local up axis
			// onto the stick's direction.
			float angle = Vector3.Angle(new Vector3(1f, 0f, 0f), from);
			if (from.y < 0f)
			{
				angle = 180f + (180f - angle);
			}
			this.StickArrow.localRotation = Quaternion.Euler(0f, 0f, angle - 90f);
		}

		private void CreateVirtualAxes()
		{
			this.m_UseX = (this.axesToUse == Joystick.AxisOption.Both || this.axesToUse == Joystick.AxisOption.OnlyHorizontal);
			this.m_UseY = (this.axesToUse == Joystick.AxisOption.Both || this.axesToUse == Joystick.AxisOption.OnlyVertical);
			if (this.m_UseX)
			{
				this.m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(this.horizontalAxisName);
				CrossPlatformInputManager.RegisterVirtualAxis(this.m_HorizontalVirtualAxis);
			}
			if (this.m_UseY)
			{
				this.m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(this.verticalAxisName);
				CrossPlatformInputManager.RegisterVirtualAxis(this.m_VerticalVirtualAxis);
			}
		}

		private void ShowStick()
		{
			this.inputContainer.alpha = 1f;
			this.StickArrow.gameObject.SetActive(true);
		}

		private void HideStick()
		{
			this.inputContainer.alpha = 0.35f;
			this.Stick.localPosition = Vector3.zero;
			this.StickBG.localPosition = Vector3.zero;
			this.StickArrow.gameObject.SetActive(false);
		}

		private void OnPress(bool state)
		{
			if (state)
			{
				float distance = Vector3.Distance(UICamera.lastWorldPosition, this.StickBG.position);
				// A press within VoidRange (38 by default) of the background centre is ignored: no
				// arrow appears and nothing is sent.
				if (distance <= this.VoidRange)
				{
					return;
				}
				this.ShowStick();
				this.Stick.position = UIUtil.ClampPoint(this.StickBG.position, UICamera.lastWorldPosition, this.StickRange);
				this.UpdateVirtualAxes(this.Stick.localPosition);
			}
			else
			{
				this.HideStick();
				this.Stick.localPosition = Vector3.zero;
				this.UpdateVirtualAxes(Vector3.zero);
			}
		}

		private void OnDrag(Vector2 position)
		{
			this.Stick.position = UIUtil.ClampPoint(this.StickBG.position, UICamera.lastWorldPosition, this.StickRange);
			this.UpdateVirtualAxes(this.Stick.localPosition);
		}

		private void Update()
		{
			// It returns while the left button is held, so the key block does not overwrite values
			// set by touch. With no key held the axes are written 0 every frame, and ?. skips any
			// axis left unregistered.
			if (Input.GetMouseButton(0))
			{
				return;
			}
			if (Input.GetKey(KeyCode.W))
			{
				this.m_VerticalVirtualAxis?.Update(1f);
			}
			else if (Input.GetKey(KeyCode.S))
			{
				this.m_VerticalVirtualAxis?.Update(-1f);
			}
			else
			{
				this.m_VerticalVirtualAxis?.Update(0f);
			}
			if (Input.GetKey(KeyCode.A))
			{
				this.m_HorizontalVirtualAxis?.Update(-1f);
			}
			else if (Input.GetKey(KeyCode.D))
			{
				this.m_HorizontalVirtualAxis?.Update(1f);
			}
			else
			{
				this.m_HorizontalVirtualAxis?.Update(0f);
			}
		}

		public float VoidRange = 38f;

		public float StickRange = 100f;

		public Joystick.AxisOption axesToUse;

		public int MovementRange = 1;

		public string horizontalAxisName = "Horizontal";

		public string verticalAxisName = "Vertical";

		private Vector3 m_StartPos;

		private bool m_UseX;

		private bool m_UseY;

		private CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis;

		private CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;

		private Transform Stick;

		private Transform StickBG;

		private Transform StickArrow;

		private UIWidget inputContainer;

		private Vector3 OriginPos;
	}
}
