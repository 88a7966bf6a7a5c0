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
		int num = 1;
		for (int i = 1; i < this.maxCnt; i++)
		{
			float num2 = Mathf.Pow(10f, (float)i);
			int num3 = (int)((float)this._Number / num2);
			Debuger.Log("diff=" + num3);
			GameObject gameObject = base.transform.Find("SpriteNum" + i).gameObject;
			if (num3 == 0)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
				gameObject.GetComponent<UISprite>().spriteName = this.getSprite(num3 % 10);
				num++;
			}
		}
		GameObject gameObject2 = base.transform.Find("SpriteNum0").gameObject;
		int num4 = this._Number % 10;
		gameObject2.GetComponent<UISprite>().spriteName = this.getSprite(num4);
		float num5 = ((float)num - 1f) * this.NumberSpriteWidth * -0.5f;
		for (int j = num - 1; j >= 0; j--)
		{
			GameObject gameObject3 = base.transform.Find("SpriteNum" + j).gameObject;
			Vector3 localPosition = gameObject3.transform.localPosition;
			gameObject3.transform.localPosition = new Vector3(num5 + (float)(num - 1 - j) * this.NumberSpriteWidth, localPosition.y, localPosition.z);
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
