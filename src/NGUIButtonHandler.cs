/*
 * Drives a ButtonHandler from an NGUI press or a mapped key, and measures how long it is held.
 * Awake wires press and release to OnDown and OnUp, and Update feeds the key through the same
 * pair. BtnDownTime is static, so all instances share one timer and the latest press or release
 * sets it.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class NGUIButtonHandler : ButtonHandler
{
	public static float STRENGTH_MAX = 0.3f;

	public static float STRENGTH_VALUE_1 = 0.3f;

	public static float STRENGTH_VALUE_2 = 0.6f;

	public static float Strength
	{
		get
		{
			float heldFor = Time.time - NGUIButtonHandler.BtnDownTime;
			if (heldFor <= 0f)
			{
				// When nothing is held, BtnDownTime is infinity, so heldFor is -infinity and the
				// result is -1. Held for 0.15 s it gives 0.15 / 0.3 = 0.5, and the value keeps
				// rising past 1.
				return -1f;
			}
			return heldFor / NGUIButtonHandler.STRENGTH_MAX;
		}
	}

	private void Awake()
	{
		base.gameObject.AddComponent<UIButton>();
		UIEventTrigger trigger = base.gameObject.AddComponent<UIEventTrigger>();
		trigger.onPress.Add(new EventDelegate(this.OnDown));
		trigger.onRelease.Add(new EventDelegate(this.OnUp));
		NGUIButtonHandler.BtnDownTime = float.PositiveInfinity;
	}

	private void OnDown()
	{
		base.SetDownState();
		if (this.CanStrenth)
		{
			NGUIButtonHandler.BtnDownTime = Time.time;
		}
		else
		{
			NGUIButtonHandler.BtnDownTime = float.PositiveInfinity;
		}
	}

	private void OnUp()
	{
		base.SetUpState();
		NGUIButtonHandler.BtnDownTime = float.PositiveInfinity;
	}

	public void Update()
	{
		if (Input.GetKeyDown(this.mapkey))
		{
			this.OnDown();
		}
		else if (Input.GetKeyUp(this.mapkey))
		{
			this.OnUp();
		}
	}

	public static float BtnDownTime;

	public KeyCode mapkey;

	public bool CanStrenth;
}
