/*
 * Mirrors a float into a UIScrollBar. Bind zeroes the cached value, and the bar too when one is
 * given. Setting Data writes to the bar only when the value changes.
 */
using UnityEngine;

public class ScrollBarBind
{
	public UIScrollBar SliderBar
	{
		get
		{
			return this._sliderBar;
		}
		set
		{
			this._sliderBar = value;
		}
	}

	public void Bind(UIScrollBar slider)
	{
		this._data = 0f;
		if (slider != null)
		{
			this._sliderBar = slider;
			this._sliderBar.value = 0f;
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
			if (this._sliderBar != null)
			{
				this._sliderBar.value = this._data;
			}
		}
	}

	private UIScrollBar _sliderBar;

	private float _data;
}
