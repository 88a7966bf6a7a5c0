/*
 * Mirrors a float into a UISlider. Bind zeroes the cached value and the slider, so a first Data
 * write of 0 is skipped as unchanged.
 */
using UnityEngine;

public class SliderBind
{
	public UISlider Slider
	{
		get
		{
			return this._slider;
		}
		set
		{
			this._slider = value;
		}
	}

	public void Bind(UISlider slider)
	{
		this._data = 0f;
		if (slider != null)
		{
			this._slider = slider;
			this._slider.value = 0f;
		}
	}

	public float Data
	{
		get
		{
			return this._data;
		}
		set
		{
			if (this._data == value)
			{
				return;
			}
			this._data = value;
			if (this._slider != null)
			{
				this._slider.value = this._data;
			}
		}
	}

	private UISlider _slider;

	private float _data;
}
