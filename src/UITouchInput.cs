/*
 * Draws a fading dotted trail that follows a held touch. It also toggles between the normal and
 * casual input modes. Update converts the touch to UI-world space and lays pooled dots every 3
 * units between the previous point and the current one. Dots are copies of a hidden template
 * child, and a dot is reused once its alpha tween has faded to zero.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

public class UITouchInput
{
	private MatchUINode node;
	private GameObject ballpic;
	private Vector3 lastpos;

	private List<TweenAlpha> _cachelist = new List<TweenAlpha>();
	public UITouchInput(MatchUINode node)
	{
		this.node = node;
		node.GameObj_TouchInput.SetActive(false);
		node.m_Button_ToggleInput0.onClick = onToggleInput;
		// The first child serves as the dot template and stays hidden. Clones are activated when
		// they are created.
		this.ballpic = this.node.GameObj_TouchInput.transform.GetChild(0).gameObject;
		ballpic.SetActive(false);
	}

	private void onToggleInput(BaseUIButton btn)
	{
		// Showing the input panel sends the Normal mode and hiding it sends Casual.
		this.node.GameObj_Input.SetActive(!this.node.GameObj_Input.activeSelf);
        if (this.node.GameObj_Input.activeSelf)
            GameModule.Instance.SendInputMode(message.MatchInputMode.Normal);
        else
            GameModule.Instance.SendInputMode(message.MatchInputMode.Casual);
            
	}

	public void Update()
	{
		if (!MatchTouchInput.isDown) 
		{
			// Vector3.zero marks "no previous point", so the first frame of a touch only records
			// the position.
			lastpos = Vector3.zero;
			return;
		}
		Vector3 pos = UICamera.currentCamera.ScreenToWorldPoint(MatchTouchInput.curPos);
		if (lastpos == Vector3.zero) 
		{
			lastpos = pos;
			return;
		}

		DrawLine(lastpos, pos);
		lastpos = pos;
	}

	private void DrawLine(Vector3 startv,Vector3 endv)
	{
		float spacing = 3;
		Vector3 direction = (endv - startv).normalized;
		Vector3 point = startv;
		// Dots are placed before the end point is reached. For example, a segment of 10 gets dots
		// at 3, 6 and 9.
		while (Vector3.Distance(point,endv) > spacing) 
		{
			point += direction * spacing;
			GameObject go = GetCacheObj();
            go.transform.parent = this.node.GameObj_TouchInput.transform;
			go.transform.position = point;
		}
	}

	private GameObject GetCacheObj()
	{
		foreach (var v in _cachelist) 
		{
			// A tween at zero alpha counts as free. It is restarted rather than cloned, so the
			// pool only grows when every dot is still visible.
			if (v.value <= 0) 
			{
				v.ResetToBeginning();
				v.PlayForward();
				return v.gameObject;
			}
		}
		TweenAlpha ta = GameObject.Instantiate(ballpic).GetComponent<TweenAlpha>();
		_cachelist.Add(ta);
		ta.gameObject.SetActive(true);
		return ta.gameObject;
	}
}
