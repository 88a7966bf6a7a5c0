/*
 * Drives a numbered sprite from an int. Bind keeps the sprite name up to its last underscore as a
 * prefix, and setting Data renames the sprite to that prefix followed by the number.
 */
using System;
using UnityEngine;

public class SpriteBind
{
	public UISprite Sprite
	{
		get
		{
			return this._sprite;
		}
		private set
		{
			this._sprite = value;
		}
	}

	public void Bind(UISprite sprite)
	{
		this._data = 0;
		if (sprite != null)
		{
			this._sprite = sprite;
			if (sprite.spriteName.Contains("_"))
			{
				// For "icon_3" the prefix is "icon_", so Data = 7 selects "icon_7". A name with no
				// underscore leaves _prevName as it was.
				this._prevName = sprite.spriteName.Substring(0, sprite.spriteName.LastIndexOf('_') + 1);
				this._atlas = this._sprite.atlas;
			}
		}
	}

	public int Data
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
			if (this._sprite != null)
			{
				this._sprite.spriteName = this._prevName + this._data;
			}
		}
	}

	public UIAtlas Atlas
	{
		get
		{
			return this._atlas;
		}
		private set
		{
			this._atlas = value;
			this._atlas = this._sprite.atlas;
		}
	}

	private UISprite _sprite;

	private int _data;

	private string _prevName;

	private UIAtlas _atlas;
}
