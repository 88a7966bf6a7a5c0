/*
 * Displays Number with child sprites SpriteNum0, SpriteNum1 and so on, with the ones digit first
 * and each given a "Num<d>" sprite. Higher places with nothing above them are hidden, and the
 * visible digits are centred on the parent. Awake must run before Number is set, because the child
 * count limits how many places are drawn.
 */
using UnityEngine;

public class UINumber : MonoBehaviour
{
	public int Number
	{
		get
		{
			return this._Number;
		}
		set
		{
			this._Number = value;
			this.UpdateNum();
		}
	}

	private void Awake()
	{
		this.maxCnt = base.transform.childCount;
	}

	private void Update()
	{
	}

	private void UpdateNum()
	{
		int digits = 1;
		for (int i = 1; i < this.maxCnt; i++)
		{
			float place = Mathf.Pow(10f, i);
			// For 407 with three children: i = 1 gives 40, so digit 0 is shown, and i = 2 gives 4,
			// so digit 4 is shown. That leaves digits = 3.
			int above = (int)(this._Number / place);
			Debuger.Log("diff=" + above);
			GameObject digit = base.transform.Find("SpriteNum" + i).gameObject;
			if (above == 0)
			{
				digit.SetActive(false);
			}
			else
			{
				digit.SetActive(true);
				digit.GetComponent<UISprite>().spriteName = this.getSprite(above % 10);
				digits++;
			}
		}
		GameObject ones = base.transform.Find("SpriteNum0").gameObject;
		ones.GetComponent<UISprite>().spriteName = this.getSprite(this._Number % 10);
		// With width 99 and three digits, SpriteNum2 lands at -99, SpriteNum1 at 0 and SpriteNum0
		// at 99, so the number is centred.
		float left = (digits - 1f) * this.NumberSpriteWidth * -0.5f;
		for (int j = digits - 1; j >= 0; j--)
		{
			GameObject digit = base.transform.Find("SpriteNum" + j).gameObject;
			Vector3 localPosition = digit.transform.localPosition;
			digit.transform.localPosition = new Vector3(left + (digits - 1 - j) * this.NumberSpriteWidth, localPosition.y, localPosition.z);
		}
	}

	private string getSprite(int num)
	{
		return "Num" + num;
	}

	public float NumberSpriteWidth = 99f;

	private int maxCnt;

	private int _Number;
}
