/*
 * Runs queued callbacks in order on the owning BaseUI's coroutine. Each callback runs, then its
 * Delay elapses before the next. Playing turns false when the queue drains or Stop clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIAction {
	public Action callback;
	public float Delay;
	public UIActionType type;
}

public class UIActionManager {
	Queue<UIAction> actqueue = new Queue<UIAction>();
	IEnumerator coroutine;
	public bool Playing = false;
	BaseUI _ui;
	public UIActionManager(BaseUI ui) {
		_ui = ui;
	}

	public void AddAction(Action callback, float delay) {
		UIAction act = new UIAction();
		act.callback = callback;
		act.Delay = delay;
		actqueue.Enqueue(act);
	}

	public void Play() {
		Playing = true;
		coroutine = DoAction();
		// The handle is kept so Stop can halt this coroutine.
		_ui.StartCoroutine(coroutine);
	}

	public void Stop() {
		//协程中断
		_ui.StopCoroutine(coroutine);
		actqueue.Clear();
		Playing = false;
	}

	IEnumerator DoAction() {
		while (actqueue.Count > 0) {
			var act = actqueue.Dequeue();
			// The callback runs before its own delay, so the first runs immediately.
			act.callback();
			yield return new WaitForSeconds(act.Delay);
		}
		Playing = false;
	}
}
