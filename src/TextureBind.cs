/*
 * Holds a UITexture and a path string. Bind always stores the texture, but records path only when
 * the texture has a main texture whose name contains an underscore. In every other case PathName
 * keeps its earlier value.
 */
using System;
using UnityEngine;

public class TextureBind
{
	public UITexture Textrue
	{
		get
		{
			return this._textrue;
		}
		set
		{
			this._textrue = value;
		}
	}

	public string PathName
	{
		get
		{
			return this._path;
		}
		set
		{
			this._path = value;
		}
	}

	public void Bind(UITexture texture, string path)
	{
		this._textrue = texture;
		if (texture != null)
		{
			if (texture.mainTexture != null)
			{
				if (texture.mainTexture.name.Contains("_"))
				{
					if (texture.mainTexture == null)
					{
						Debuger.LogError("****** texture.mainTexture == null ****** " + texture.name);
					}
					else
					{
						this._path = path;
					}
				}
			}
		}
	}

	public int Data
	{
		get
		{
			return this._data;
		}
	}

	private UITexture _textrue;

	private int _data;

	private string _path;
}
