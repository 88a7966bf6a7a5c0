/*
 * Turns drags on an NGUI widget into the virtual axes registered with CrossPlatformInputManager,
 * with W/S/A/D as a keyboard fallback. A drag start moves the stick and its background under the
 * pointer and records that point as m_StartPos. Each drag clamps the stick within StickRange of
 * the background and reports its offset from m_StartPos. The drag end reports zero and recentres
 * both.
 */
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public class NGUIJoystick : MonoBehaviour
	{
		private void Awake()
		{
			this.m_StartPos = base.transform.position;
			this.OriginPos = base.transform.position;
			this.Stick = base.transform.Find("Stick");
			this.StickBG = base.transform.Find("JoyStickBg");
			this.inputContainer = base.GetComponent<UIWidget>();
			// 0.35 is the idle alpha; ShowStick raises it to 1 during a drag and HideStick
			// restores it.
			this.inputContainer.alpha = 0.35f;
			this.CreateVirtualAxes();
		}

		private void Start()
		{
			this.Stick.transform.localPosition = Vector3.zero;
		}

		private void UpdateVirtualAxes(Vector3 value)
		{
			// Both components come out as stick minus m_StartPos: x through the negation at send
			// time and y through the flip here. So right and up read positive. MovementRange
			// divides the offset, and the default of 1 leaves it unscaled.
			Vector3 delta = this.m_StartPos - value;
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
		}

		private void HideStick()
		{
			this.inputContainer.alpha = 0.35f;
			this.Stick.localPosition = Vector3.zero;
			this.StickBG.localPosition = Vector3.zero;
		}

		private void OnDragStart()
		{
			this.Stick.position = UICamera.lastWorldPosition;
			this.StickBG.position = UICamera.lastWorldPosition;
			this.m_StartPos = this.Stick.position;
			this.ShowStick();
		}

		private void OnDragEnd()
		{
			// Passing m_StartPos itself gives a zero offset, so both axes return to 0 on release.
			this.UpdateVirtualAxes(this.m_StartPos);
			this.HideStick();
		}

		private void OnDrag(Vector2 position)
		{
			this.Stick.position = UIUtil.ClampPoint(this.StickBG.position, UICamera.lastWorldPosition, this.StickRange);
			this.UpdateVirtualAxes(this.Stick.position);
		}

		private void Update()
		{
			// It returns while the left mouse button is held, which leaves values set by a drag
			// alone. Otherwise the keys write every frame, so with no key down both axes are
			// forced to 0. The ?. skips an axis that axesToUse left unregistered.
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

		private UIWidget inputContainer;

		private Vector3 OriginPos;
	}
}
