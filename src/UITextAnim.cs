/*
 * Cycles a UILabel through Txts, moving to the next entry every Interval seconds. The index is
 * raised before it is used and wraps by modulo, so with three texts the order is 1, 2, 0.
 */
using UnityEngine;

public class UITextAnim : MonoBehaviour
{
	private void Start()
	{
		this.timeCounter = 0f;
		this.txtIndex = 0;
		this._label = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		this.timeCounter += Time.deltaTime;
		if (this.timeCounter >= this.Interval)
		{
			this.timeCounter = 0f;
			this.txtIndex++;
			this._label.text = this.Txts[this.txtIndex % this.Txts.Length];
		}
	}

	public float Interval = 0.5f;

	public string[] Txts;

	private float timeCounter;

	private int txtIndex;

	private UILabel _label;
}
