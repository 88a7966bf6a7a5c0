/*
 * Plays queued system broadcasts one at a time from MatchData.broadcastList. Each one is shown
 * with a replayed position tween for waitInterval seconds before the next is taken. The handler
 * for message 301 and OnOpen both start playback only when nothing is playing, so broadcasts that
 * arrive meanwhile wait in the list.
 */
using UnityEngine;
using System.Collections;
using message;
using Game;
using TsiU;
public class UISystemNotice : BaseUI
{

    private SystemNoticeUINode ui;
    private bool inplay;
    private string curData;
    private int showInterval = 30;
    private int waitInterval = 18;
    protected override void OnAwake()
    {
        base.OnAwake();

        uiType = BaseUI.EUIType.PromptUI;
        ui = new SystemNoticeUINode();
        ui.InitListen(transform);
        ui.GameObj_Notice.SetActive(false);
        // The handler is registered for the life of the object and removed in OnDestroy.
        TSingleton<NetManager>.Instance.RegHandler<m_system_broadcast_toc>(301, onBroadcast);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        if (inplay)
            return;
        showNotice();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        TSingleton<NetManager>.Instance.UnRegHandler<m_system_broadcast_toc>(301, onBroadcast);
    }
    void OnDisable()
    {
        // Disabling stops the object's coroutines, so the flag is cleared to let OnOpen restart
        // playback.
        inplay = false;
    }
    void showNotice()
    {
        StopCoroutine(CloseNotice());
        if (Singleton<MatchData>.Instance.broadcastList.Count <= 0)
        {
            ui.GameObj_Notice.SetActive(false);
            inplay = false;
            return;
        }
        inplay = true;
        curData = Singleton<MatchData>.Instance.broadcastList[0];
        ui.GameObj_Notice.SetActive(true);
        ui.Label_Notice.text = curData;
        TweenPosition tp = ui.GameObj_NoticeTween.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.PlayForward();
        // The shown entry is removed, so the head of the list is the next unseen broadcast.
        Singleton<MatchData>.Instance.broadcastList.RemoveAt(0);
        StartCoroutine(this.CloseNotice());
    }

    void onBroadcast(m_system_broadcast_toc arg0)
    {
        if (inplay)
            return;
        showNotice();
    }

    IEnumerator CloseNotice()
    {
        // After 18 seconds the next entry is shown, or the notice hides if the list is empty.
        yield return new WaitForSeconds(waitInterval);
        curData = null;
        showNotice();
    }
}
