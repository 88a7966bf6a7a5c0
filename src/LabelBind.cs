/*
 * Keeps a string in step with a UILabel. Bind adopts the label and its current text, and setting
 * Data writes to the label only when the new value differs.
 */
using UnityEngine;

public class LabelBind
{
	public UILabel Label
	{
		get
		{
			return this._label;
		}
		private set
		{
			this._label = value;
		}
	}

	public string Data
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
			if (this._label != null)
			{
				this._label.text = this._data;
			}
		}
	}

	public void Bind(UILabel lable)
	{
		if (lable != null)
		{
			this._label = lable;
			this._data = this._label.text;
		}
	}

	private UILabel _label;

	private string _data;
}
